using System.Collections.Generic;
using BattleMechs.Client.Message;

namespace Game.Mail
{
	/// <summary>
	/// Carries the notifications a server response brought along, such as offers it triggered.
	/// </summary>
	public class TriggeredOfferMailMessage : MailMessage
	{
		public TriggeredOfferMailMessage(List<NotificationMessage> notifications)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<TriggeredOfferMailMessage>())
		{
			Notifications = notifications;
		}

		public List<NotificationMessage> Notifications { get; private set; }
	}
}
