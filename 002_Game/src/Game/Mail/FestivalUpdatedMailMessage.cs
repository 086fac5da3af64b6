namespace Game.Mail
{
	/// <summary>
	/// Posted when a festival is updated or invalidated; HappeningId is its id and FesivalType its
	/// type, such as "HALLOWEEN".
	/// </summary>
	public class FestivalUpdatedMailMessage : MailMessage
	{
		public FestivalUpdatedMailMessage(AbstractFestival festival)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<FestivalUpdatedMailMessage>())
		{
			HappeningId = festival.Id;
			FesivalType = festival.Type;
		}

		public string HappeningId { get; private set; }
		public string FesivalType { get; private set; }
	}
}
