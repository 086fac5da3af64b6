/*
 * Opens the offers screen when an offer manager exists and has at least one offer to show; no
 * level is required.
 */
using Game.Core;

public class OfferInternalTransition : IInternalTransition
{
    public bool IsAvailable { get { return MenuContext.OfferManager != null && MenuContext.OfferManager.FindOffersToShow().Count > 0; } }
    public int RequiredLevel { get { return 0; } }

    public void OnClick() {
        MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(GameUI.ScreensManager.Screens.Offers);
    }
}
