namespace Game.Mail.DuelMailMessages
{
	/// <summary>
	/// Posted when the local copy of the duel has changed; the duel itself is read from the duel
	/// manager.
	/// </summary>
	public class DuelChangedLocalMessage : MailMessage
	{
		public DuelChangedLocalMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<DuelChangedLocalMessage>())
		{
		}
	}
}
