namespace Game.Mail
{
	/// <summary>
	/// Notice that a festival has ended with LunarCoins left to compensate. FestivalEndTimestamp is
	/// the id under which the compensation is fetched. Marked processed while that fetch runs.
	/// </summary>
	public class InternalMailMessage : TwoStepDispatchedMail
	{
		public InternalMailMessage(string festivalEndTimestamp, int lunarCoins)
			: base(StorageType.LONGTERM_NOTIFICATION, GenMessageId<InternalMailMessage>())
		{
			FestivalEndTimestamp = festivalEndTimestamp;
			LunarCoins = lunarCoins;
		}

		public string FestivalEndTimestamp { get; private set; }
		public int LunarCoins { get; private set; }
	}
}
