/*
 * Generic base giving every wrapped offer item an abstract ItemType that each subclass fixes to
 * one kind.
 */
namespace Game.Offers
{
    public abstract class OfferItem<C> : Wrapper<C>, IOfferItem where C : class
    {
        public abstract OfferItemType ItemType { get; }
    }
}
