/*
 * Announces a new count for one badge; the message id is generated from the type name.
 */
using BattleMechs.ClientServices.Api;
using Game.Mail;

namespace Game.Core
{
	public class BadgeUpdatedMessage : MailMessage
	{
		public BadgeUpdatedMessage(BadgeID badgeID, int value)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(BadgeUpdatedMessage).ToString()))
		{
			this.badgeID = badgeID;
			this.value = value;
		}

		public BadgeID badgeID { get; private set; }
		public int value { get; private set; }
	}
}
