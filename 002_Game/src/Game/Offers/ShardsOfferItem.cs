using BattleMechs.Client.Message.Offer.Item;

namespace Game.Offers
{
	/// <summary>
	/// Shards of one kind; the view reads them from Data.
	/// </summary>
	public class ShardsOfferItem : OfferItem<OfferItemShardsMessage>
	{
		public override OfferItemType ItemType
		{
			get { return OfferItemType.Shards; }
		}

		protected override void AttachData()
		{
		}

		protected override void DetachData()
		{
		}
	}
}
