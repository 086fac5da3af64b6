/*
 * An offer price that exposes only whether it is available.
 */
namespace Game.Offers
{
    public interface IOfferPrice
    {
        bool IsAvailable { get; }
    }
}
