namespace Game.Mail.DuelMailMessages
{
	/// <summary>
	/// Posted when the player's duel is replaced by another one or by none.
	/// </summary>
	public class DuelInstanceChangedMessage : MailMessage
	{
		public DuelInstanceChangedMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<DuelInstanceChangedMessage>())
		{
		}
	}
}
