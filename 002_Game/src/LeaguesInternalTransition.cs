/*
 * Opens the league screen when the league manager reports the personal league available.
 */
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;

public class LeaguesInternalTransition : IInternalTransition
{
    public LeaguesInternalTransition() {}

    public bool IsAvailable
    {
        get
        {
            return MenuContext.LeagueManager.IsPersonalLeagueAvailable();
        }
    }

    public int RequiredLevel
    {
        get {
            CustomParamsMessage customParams = Player.serverCustomParamsData;
            bool interfaceDisabled = customParams.leaguesUIDisabled;
            // The required level is 0 when the leagues UI is disabled in server params; otherwise
            // it is the configured level.
            return interfaceDisabled ? 0 : customParams.LeagueAvailableSinceLevel;
        }
    }

    public void OnClick()
    {
        UIScreen.Show(ScreensManager.Screens.League);
    }
}
