namespace Game.Offers
{
	/// <summary>
	/// An offer made to one player: it runs Duration minutes from Start and is shown from
	/// RequiredLevel up to, not including, DisabledLevel (zero or less: no upper level).
	/// </summary>
	internal class PersonalOffer : Offer
	{
		public override long GetTtl(long time)
		{
			return ComputeTtl(time, Data.Start, DurationInMilliseconds);
		}

		protected override OfferState ComputeState(long time, int playerLevel)
		{
			if (playerLevel < Data.RequiredLevel || (Data.DisabledLevel > 0 && playerLevel >= Data.DisabledLevel))
			{
				return OfferState.Invalidated;
			}
			if (time < Data.Start)
			{
				return OfferState.NotStarted;
			}
			if (GetTtl(time) <= 0)
			{
				return OfferState.Invalidated;
			}
			return Read ? OfferState.Read : OfferState.Unread;
		}

		/// <summary>
		/// The start while it hasn't begun, then its end.
		/// </summary>
		protected override long? GetNextUpdateTime()
		{
			switch (State)
			{
				case OfferState.NotStarted:
					return Data.Start;
				case OfferState.Invalidated:
					return null;
				default:
					return Data.Start + DurationInMilliseconds;
			}
		}
	}
}
