using BattleMechs.Client.Message;

namespace Game.Mail
{
	/// <summary>
	/// A message of the player's inbox. It is kept until marked read and takes the inbox message's
	/// id, so the same inbox message posted twice is delivered once.
	/// </summary>
	public class InboxMailMessage : MailMessage
	{
		public InboxMailMessage(InboxMessage msg)
			: base(StorageType.LONGTERM_NOTIFICATION, msg.id)
		{
		}

		public InboxMailMessage(StorageType storageType, string id)
			: base(storageType, id)
		{
		}
	}
}
