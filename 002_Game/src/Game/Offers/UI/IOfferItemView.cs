/*
 * A view that shows an offer item model and can be destroyed.
 */
using Game.Utils;

namespace Game.Offers.UI
{
    public interface IOfferItemView
    {
        void SetModel(IOfferItem model);
        void Destroy();
    }
}
