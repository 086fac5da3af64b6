/*
 * Supplies the base common offer view with the Resources path of the half-size config; that path
 * is its only difference from the full-size variant.
 */
using UnityEngine;

namespace Game.Offers.UI
{
    public class HalfSizeOfferItemCommonView : OfferItemCommonView
    {
        private const string ConfigPath = "UI/Offers/HalfSizeOfferItemCommonViewConfig";

        protected override string GetConfigPath()
        {
            return ConfigPath;
        }
    }
}
