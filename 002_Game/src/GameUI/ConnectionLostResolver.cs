using System;
using Game.Core;
using Game.Mail;

namespace GameUI
{
	/// <summary>
	/// Watches the hangar's connection while a screen waits on a squad or a duel (Start to Stop):
	/// when it drops, the wait is given up and OnCancel tells the screen.
	/// </summary>
	public abstract class ConnectionLostResolver : IMailSubscriber<HangarClientConnectionLost>
	{
		public event Action OnCancel;

		public void Start()
		{
			MailMessenger.Subscribe<HangarClientConnectionLost>(this);
		}

		public void Stop()
		{
			MailMessenger.Unsubscribe<HangarClientConnectionLost>(this);
		}

		public void MailReceived(HangarClientConnectionLost message)
		{
			Stop();
			if (OnCancel != null)
			{
				OnCancel();
			}
		}
	}
}
