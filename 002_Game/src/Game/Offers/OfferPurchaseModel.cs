/*
 * How an offer is bought: ByReal, ByInGameCurrency, or undefined.
 */
namespace Game.Offers
{
    public enum OfferPurchaseModel
    {
        ByReal,
        ByInGameCurrency,
        Undefined,
    }

}
