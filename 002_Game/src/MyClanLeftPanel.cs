/*
 * Left-side info panel on the player's own clan screen. DoRefresh copies the clan's id, name and
 * bracketed tag from the clan controller into the text fields. When clan leagues are available, it
 * also shows the league widget and loads divisions first. The public methods open the popups for
 * editing the name, settings, league info and country.
 */
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using Game.Localization;
using Scripts.Utils;
using GameUI;
using UI_2._0.Specials.Clan;
using UI_2._0.Specials.Clan.ClanLeagues;
using UI_2._0.Specials.Storage;
using UnityEngine;
using UnityEngine.UI;
using View.Leagues;

public class MyClanLeftPanel : BaseInfoPanelElement, IClanScreenLeftPanel
{
    [SerializeField] Text _clanTag;
    [SerializeField] Text _clanId;
    [SerializeField] Text _titleLabel;
    [SerializeField] ButtonForPopup _button;
    [SerializeField] private ClanLeagueStateWidget _clanLeagueState;
    public ButtonForPopup Button
    {
        get { return _button; }
    }

    private const string LeagueErrorText = "league/error_league_server_out";

    private Holder _changeCountryHolder;

    void OnDestroy()
    {
        // SafeRelease is called on the holder when the panel is destroyed.
        _changeCountryHolder.SafeRelease();
    }

    public void DoRefresh()
    {
        // MyClanInstance is read without a null check, so DoRefresh assumes the player currently
        // has a clan.
        var clanData = MenuContext.ClanController.MyClanInstance;
        _clanId.text = clanData.Id.ToString();
        _titleLabel.text = clanData.Name;
        // For example, an abbreviation "ABC" is shown as "[ABC]".
        _clanTag.text = string.Format("[{0}]", clanData.Abbreviation);

        if (MenuContext.LeagueManager.IsClanLeagueAvailable)
        {
            _clanLeagueState.gameObject.SetActive(true);
            // The widget is turned on before the divisions request finishes; its league state is
            // filled in only in the success callback.
            MenuContext.LeagueManager.GetDivisions(OnLeaguesLoaded, GetDivisionsListFail);
        }
    }

    private void OnLeaguesLoaded(DivisionsConfig config)
    {
        // The position is read from MyClanInstance when the callback runs, not when DoRefresh
        // started.
        _clanLeagueState.SetLeagueState(MenuContext.ClanController.MyClanInstance.ClanLeaguePosition);
    }

    private void GetDivisionsListFail(int code, BattleMechs.Client.Message.ResponseError responseError, BattleMechs.Client.Message.ErrorMessage message)
    {
        // On a failed division load, an error popup is shown, and closing it navigates back to the
        // previous screen.
        ErrorPopup.Create(Localization.Localize(LeagueErrorText), OnBackButtonClicked, string.Empty);
    }

    private void OnBackButtonClicked()
    {
        MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen(true);
    }

    public void EditClanName()
    {
        var popup = CreateClanPopup.Create();
        // The create-clan popup is reused for editing by giving it a fresh
        // ChangeClanPropertiesCommand.
        popup.SetClanProperties(new BattleMechs.Client.Api.V1.Clans.ChangeClanPropertiesCommand());
    }

    public void ShowClanSettings()
    {
        ClanMenuPopup.Create();
    }

    public void ShowClanLeagueInfo()
    {
        ClanLeagueListPopup.Create();
    }

    public void ChangeCountry()
    {
        ChangeClanCountryPopup.Create();
    }
}
