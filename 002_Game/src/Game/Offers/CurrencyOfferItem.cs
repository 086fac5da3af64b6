/*
 * Exposes a currency offer item's amount and currency type, read straight from its message data;
 * attach and detach keep no extra state.
 */
using BattleMechs.Client.Message.Offer.Item;
using Game.Core;
using GameUI;

namespace Game.Offers
{
	public class CurrencyOfferItem : OfferItem<OfferItemCurrencyMessage>
	{
		public long Amount
		{
			get { return Data.count; }
		}

		public string Type
		{
			get { return Data.currency; }
		}

		public override OfferItemType ItemType
		{
			get { return OfferItemType.Currency; }
		}

		protected override void AttachData()
		{
		}

		protected override void DetachData()
		{
		}
	}
}
