namespace Game.Offers
{
	/// <summary>
	/// The beginner's pack: no end time, shown from RequiredLevel until it is sold out.
	/// </summary>
	internal class StarterPack : Offer
	{
		public override long GetTtl(long time)
		{
			return Sold ? 0 : long.MaxValue;
		}

		protected override OfferState ComputeState(long time, int playerLevel)
		{
			if (Sold || playerLevel < Data.RequiredLevel)
			{
				return OfferState.Invalidated;
			}
			return Read ? OfferState.Read : OfferState.Unread;
		}

		protected override long? GetNextUpdateTime()
		{
			return null;
		}
	}
}
