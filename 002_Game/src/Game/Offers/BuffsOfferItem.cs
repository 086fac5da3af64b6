/*
 * Exposes a buff offer item's buff id and count, read straight from its message, with the count
 * narrowed to int; attaching needs no extra state.
 */
using BattleMechs.Client.Message.Offer.Item;
using Game.Core;
using GameUI;

namespace Game.Offers
{
	public class BuffsOfferItem : OfferItem<OfferItemBuffsMessage>
	{
		protected override void AttachData()
		{
		}

		protected override void DetachData()
		{
		}

		public override OfferItemType ItemType
		{
			get { return OfferItemType.Buffs; }
		}

		public string BuffId
		{
			get { return Data.BuffId; }
		}

		public int BuffCount
		{
			get { return (int) Data.Count; }
		}
	}
}
