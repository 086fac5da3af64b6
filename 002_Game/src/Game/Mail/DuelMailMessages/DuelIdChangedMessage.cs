namespace Game.Mail.DuelMailMessages
{
	/// <summary>
	/// Posted when the id of the player's duel has changed.
	/// </summary>
	public class DuelIdChangedMessage : MailMessage
	{
		public DuelIdChangedMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<DuelIdChangedMessage>())
		{
		}
	}
}
