/*
 * A purchase tied to a specific offer.
 */
namespace Game.Offers
{
    public interface IOfferPurchase : IPurchase
    {
        IOffer Offer { get; }
    }
}
