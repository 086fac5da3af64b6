/*
 * Shows the lottery list by dispatching a signal instead of opening a screen directly.
 * Availability asks for the active Lottery-preset happening, while the required level reads the
 * minimum level of the Lottery-preset happening from any lookup.
 */
using Game.Core;
using GameUI;
using MVCS.Services.Happenings;
using MVCS.Services.Happenings.Containers;
using Solvovel.App.Utils.Extensions;

public class LotteryInternalTransition : IInternalTransition
{
    public bool IsAvailable {
        get
        {
            var feature = MenuContext.Happenings.GetActiveHappeningByPreset<LuckyHappening>(HappeningPreset.Type.Lottery);
            return feature != null && feature.IsActive();
        }
    }
    public int RequiredLevel {
        get {
            var feature = MenuContext.Happenings.GetHappeningByPreset<LuckyHappening>(HappeningPreset.Type.Lottery);
            return feature.May(x => x.Settings.MinLevel);
        }
    }

    public void OnClick() {
        MenuContext.ShowLotteryListSignal.Dispatch();
    }
}
