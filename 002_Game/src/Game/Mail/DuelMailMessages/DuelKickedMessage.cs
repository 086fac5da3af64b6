namespace Game.Mail.DuelMailMessages
{
	/// <summary>
	/// Posted when the player has been kicked from the duel server, with the reason.
	/// </summary>
	public class DuelKickedMessage : MailMessage
	{
		public DuelKickedMessage(KickReason reason)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<DuelKickedMessage>())
		{
			Reason = reason;
		}

		public KickReason Reason { get; private set; }
	}
}
