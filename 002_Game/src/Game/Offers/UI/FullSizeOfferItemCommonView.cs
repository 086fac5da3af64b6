/*
 * Supplies the base common offer view with the Resources path of the full-size config; that path
 * is its only difference from the half-size variant.
 */
using UnityEngine;

namespace Game.Offers.UI
{
    public class FullSizeOfferItemCommonView : OfferItemCommonView
    {
        private const string ConfigPath = "UI/Offers/FullSizeOfferItemCommonViewConfig";

        protected override string GetConfigPath()
        {
            return ConfigPath;
        }
    }
}
