/*
 * Opens the clan screen once clan settings are loaded and the player's level reaches their minimum
 * participant level, which is also reported as the required level.
 */
using GameUI;
using Solvovel.App.Utils.Extensions;

public class ClanInternalTransition : IInternalTransition
{
    public bool IsAvailable {
        get {
            var settings = ClanController.ClanSettings;
            return settings != null && Player.level >= settings.MinClanParticipantLevel;
        }
    }
    public int RequiredLevel { get { return ClanController.ClanSettings.May(x => x.MinClanParticipantLevel); }}

    public void OnClick() {
        UIScreen.Show(ScreensManager.Screens.Clan);
    }
}
