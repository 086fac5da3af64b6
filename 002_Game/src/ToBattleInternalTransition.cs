/*
 * Always available with no level requirement. A click refreshes the matchmaking level and then
 * either dispatches the choose-mode popup, or records the analytics source and starts matchmaking
 * with the first queue's game modes.
 */
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;

public class ToBattleInternalTransition : IInternalTransition
{
    private const string AnalyticsSource = "NewsSlide";

    public bool IsAvailable { get { return true; } }
    public int RequiredLevel { get { return 0; } }

    public void OnClick() {
        Player.UpdatePlayerMatchmakingLevel();
        if (MenuContext.ModesQueueService.NeedShowPopup) {
            MenuContext.ShowChooseModePopupSignal.Dispatch(false, AnalyticsSource);
        }
        else {
            ApplicationContext.RuntimeStorageService.MatchMakingAnalyticsSource = AnalyticsSource;
            MenuContext.MatchmakingController.GameModes = MenuContext.ModesQueueService.ModeQueues[0].GameModes;
            UIScreen.Show(ScreensManager.Screens.Matchmaking);
        }
    }
}
