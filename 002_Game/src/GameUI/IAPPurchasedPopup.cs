/*
 * Builds a universal popup from the IAP-purchased prefab, showing only the given text with no
 * caption and no button.
 */
namespace GameUI
{
	public class IAPPurchasedPopup : UniversalPopup
    {
        public static UniversalPopup Create(string mainText)
        {
            UniversalPopupParameters parameters = new UniversalPopupParameters
            {
                CaptionText = string.Empty,
                MainText = mainText,
                HideButton = true
            };

            return Create(parameters, "UI/Popups/IAPPurchasedPopup");
        }
	}
}
