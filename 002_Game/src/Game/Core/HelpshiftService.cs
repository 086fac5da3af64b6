using Game.Mail;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// The support desk (Helpshift): the count of its answers that the player hasn't read, as the
	/// desk reports them by mail. The desk's SDK runs on phones only.
	/// </summary>
	public class HelpshiftService : Service, IMailSubscriber<HelpshiftStatusMailMessage>
	{
		private int _unreadAnswers;

		/// <summary>
		/// True where the support desk can be opened: on an Android or iOS device.
		/// </summary>
		public static bool IsAvailable()
		{
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		}

		public override void Begin()
		{
			base.Begin();
			MailMessenger.Subscribe<HelpshiftStatusMailMessage>(this);
		}

		public override void End()
		{
			MailMessenger.Unsubscribe<HelpshiftStatusMailMessage>(this);
			base.End();
		}

		/// <summary>
		/// The count of answers the player hasn't read, as the desk last reported it; none where
		/// the desk is unavailable.
		/// </summary>
		public int GetNotificationCount(bool cached)
		{
			return IsAvailable() ? _unreadAnswers : 0;
		}

		public void MailReceived(HelpshiftStatusMailMessage message)
		{
			if (message.Status == HelpshiftStatusMailMessage.HelpshiftStatus.ReceivedAnswer)
			{
				int.TryParse(message.Data, out _unreadAnswers);
			}
			else
			{
				_unreadAnswers = 0;
			}
		}
	}
}
