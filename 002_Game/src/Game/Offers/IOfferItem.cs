/*
 * An offer item that exposes only its item type.
 */
namespace Game.Offers
{
    public interface IOfferItem
    {
        OfferItemType ItemType { get; }
    }
}
