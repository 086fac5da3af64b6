using BattleMechs.Client.Message.Offer.Item;

namespace Game.Offers
{
	/// <summary>
	/// Premium time; the view reads it from Data.
	/// </summary>
	public class PremiumOfferItem : OfferItem<OfferItemPremiumMessage>
	{
		public override OfferItemType ItemType
		{
			get { return OfferItemType.Premium; }
		}

		protected override void AttachData()
		{
		}

		protected override void DetachData()
		{
		}
	}
}
