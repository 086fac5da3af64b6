/*
 * Opens the workshop. It is available only when the workshop is both supported and enabled, and
 * the required level is reported as 0 when the workshop is unsupported.
 */
using Game.Core;
using GameUI;

public class WorkshopInternalTransition : IInternalTransition
{
    public bool IsAvailable {
        get {
            return MenuContext.Workshop.IsWorkshopSupported && MenuContext.Workshop.IsWorkshopEnabled;
        }
    }

    public int RequiredLevel {
        get {
            var isWorkshopSupported = MenuContext.Workshop.IsWorkshopSupported;
            return isWorkshopSupported ? Player.CustomParamsData.WorkshopActivateLevel : 0;
        }
    }

    public void OnClick() {
        UIScreen.Show(ScreensManager.Screens.Workshop);
    }
}
