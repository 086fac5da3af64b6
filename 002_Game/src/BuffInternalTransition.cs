/*
 * Opens the buff shop screen; availability comes from the buff shop service and the required level
 * from player custom parameters.
 */
using Game.Core;
using GameUI;

public class BuffInternalTransition : IInternalTransition
{
    public bool IsAvailable { get { return MenuContext.BuffShopService.IsAvailable; } }
    public int RequiredLevel { get { return Player.CustomParamsData.BuffAvailableFromLevel; } }

    public void OnClick() {
        UIScreen.Show(ScreensManager.Screens.BuffShop);
    }
}
