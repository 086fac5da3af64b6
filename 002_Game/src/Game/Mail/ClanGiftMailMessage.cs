namespace Game.Mail
{
	/// <summary>
	/// A gift from a clan mate, kept until the player has seen it. Type "PREM" is premium time;
	/// FestivalType is set for a gift of festival money.
	/// </summary>
	public class ClanGiftMailMessage : MailMessage
	{
		public ClanGiftMailMessage(string type, string senderName, int count, string festivalType)
			: base(StorageType.LONGTERM_NOTIFICATION, GenMessageId<ClanGiftMailMessage>())
		{
			Type = type;
			SenderName = senderName;
			Count = count;
			FestivalType = festivalType;
		}

		public string Type { get; private set; }
		public string SenderName { get; private set; }
		public int Count { get; private set; }
		public string FestivalType { get; private set; }
	}
}
