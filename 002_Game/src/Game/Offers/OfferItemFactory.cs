/*
 * Turns an offer item message into the wrapper for whichever payload field is set, checking
 * currency, equip, mech, premium, shards, buffs and Module in that order.
 */
using BattleMechs.Client.Message.Offer.Item;

namespace Game.Offers
{
    internal static class OfferItemFactory
    {
        public static IOfferItem CreateOfferItem(OfferItemMessage message)
        {
            // The first non-null field wins, so a message carrying several payloads becomes only
            // the earliest one in this order.
            if (message.currency != null)
            {
                return CreateWrapper<CurrencyOfferItem, OfferItemCurrencyMessage>(message.currency);
            }
            if (message.equip != null)
            {
                return CreateWrapper<EquipOfferItem, OfferItemEquipMessage>(message.equip);
            }
            if (message.mech != null)
            {
                return CreateWrapper<MechOfferItem, OfferItemMechMessage>(message.mech);
            }
            if (message.premium != null)
            {
                return CreateWrapper<PremiumOfferItem, OfferItemPremiumMessage>(message.premium);
            }
            if (message.shards != null)
            {
                return CreateWrapper<ShardsOfferItem, OfferItemShardsMessage>(message.shards);
            }
            if (message.buffs != null)
            {
                return CreateWrapper<BuffsOfferItem, OfferItemBuffsMessage>(message.buffs);
            }
            if (message.Module != null)
            {
                // Module payloads use the same equip message type as equip payloads but are
                // wrapped as a ModuleOfferItem.
                return CreateWrapper<ModuleOfferItem, OfferItemEquipMessage>(message.Module);
            }

            // A message with no payload set yields null, which Offer.AttachData adds to its item
            // list unchanged.
            return null;
        }

        private static W CreateWrapper<W, D>(D data) where W : OfferItem<D>, new() where D : class
        {
            W wrapper = new W();
            wrapper.Data = data;
            return wrapper;
        }
    }
}
