/*
 * Opens the permanent gacha screen. Availability and required level both come from the happening
 * registered under the PERMANENT_GACHA entry point. The click instead looks up the happening by
 * the Permanent preset.
 */
using Game.Core;
using GameUI;
using MVCS.Services.Happenings;
using MVCS.Services.Happenings.Containers;
using Solvovel.App.Utils.Extensions;

public class GachaInternalTransition : IInternalTransition
{
    public bool IsAvailable {
        get {
            var feature = MenuContext.Happenings.GetByEntryPoint("PERMANENT_GACHA");
            return feature != null && feature.IsActive();
        }
    }
    public int RequiredLevel { get {
            var feature = MenuContext.Happenings.GetByEntryPoint("PERMANENT_GACHA");
            return feature.May(x => x.Settings.MinLevel);
        }}

    public void OnClick() {
        var happening = MenuContext.Happenings.GetHappeningByPreset<IHappening>(HappeningPreset.Type.Permanent);
        // The screen is shown only when the Permanent-preset happening is active; otherwise the
        // click does nothing.
        if(happening.May(x => x.IsActive())) {
            UIScreen.Show(ScreensManager.Screens.PermanentGacha);
        }
    }
}
