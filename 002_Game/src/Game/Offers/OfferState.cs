/*
 * Offer states: unread, read, not started or invalidated, with Unread as the default.
 */
namespace Game.Offers
{
    public enum OfferState
    {
        Unread,
        Read,
        NotStarted,
        Invalidated
    }
}
