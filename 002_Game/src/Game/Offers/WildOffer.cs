namespace Game.Offers
{
	/// <summary>
	/// An offer inside the Start..End window whose Duration minutes count from the first time the
	/// player reads it; unread, it has its whole duration left.
	/// </summary>
	internal class WildOffer : Offer
	{
		public override long GetTtl(long time)
		{
			return ComputeTtl(time, ReadTime ?? time, DurationInMilliseconds);
		}

		protected override OfferState ComputeState(long time, int playerLevel)
		{
			if (time < Data.Start)
			{
				return OfferState.NotStarted;
			}
			if (time > Data.End || GetTtl(time) <= 0)
			{
				return OfferState.Invalidated;
			}
			return Read ? OfferState.Read : OfferState.Unread;
		}

		/// <summary>
		/// The start while it hasn't begun; then the end of its read countdown, or the window's
		/// end if that comes first.
		/// </summary>
		protected override long? GetNextUpdateTime()
		{
			switch (State)
			{
				case OfferState.NotStarted:
					return Data.Start;
				case OfferState.Read:
					return System.Math.Min(ReadTime.Value + DurationInMilliseconds, Data.End);
				case OfferState.Unread:
					return Data.End;
				default:
					return null;
			}
		}
	}
}
