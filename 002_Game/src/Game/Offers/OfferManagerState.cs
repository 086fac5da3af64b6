/*
 * Offer manager states, with Stopped as the default and Running as the other.
 */
namespace Game.Offers
{
    public enum OfferManagerState
    {
        Stopped,
        Running
    }
}
