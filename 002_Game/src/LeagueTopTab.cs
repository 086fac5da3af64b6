/*
 * Drives the top league tab. Showing it requests the top division scoreboard behind a loading
 * panel, then shows the top panel on success or the error panel on failure. Hiding it clears the
 * panels and releases the request holder, and a refresh click repeats the request.
 */
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using Game.Mail;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using ErrorCallback = BattleMechs.Client.ErrorCallback;
using ErrorMessage = BattleMechs.Client.Message.ErrorMessage;
using ResponseError = BattleMechs.Client.Message.ResponseError;

public class LeagueTopTab : BaseUIScreenPart
{
    [SerializeField] private LeagueTopPanel _mainPanel;

    [SerializeField] private GameObject _loadingPanel;
    [SerializeField] private GameObject _errorPanel;

    private Holder _leagueGetTop;

    protected override void OnShowActions()
    {
        base.OnShowActions();
        gameObject.SetActive(true);
        DoRequest();
    }

    protected override void OnHideActions()
    {
        HideAll();
        _leagueGetTop.SafeRelease();
        base.OnHideActions();
    }

    public void OnRefreshButtonClick()
    {
        DoRequest();
    }

    private void DoRequest()
    {
        // When SafeCheck on _leagueGetTop returns true, no new request is sent and the visible
        // panels are left unchanged.
        if (_leagueGetTop.SafeCheck()) return;
        HideAll();
        _loadingPanel.SetActive(true);
        _leagueGetTop = MenuContext.LeagueManager.GetTopDivisionScoreboard(GetTopLeaderboardSuccess,
            GetTopLeaderboardFail);
    }

    private void GetTopLeaderboardSuccess(DivisionScoreboard scores)
    {
        // Each result handler first hides all three panels, so exactly one of them is active
        // afterwards.
        HideAll();
        _mainPanel.gameObject.SetActive(true);

        _mainPanel.Setup(scores);
    }

    private void GetTopLeaderboardFail(int code, ResponseError responseError, ErrorMessage message)
    {
        HideAll();

        _errorPanel.SetActive(true);
    }

    private void HideAll()
    {
        _mainPanel.gameObject.SetActive(false);
        _loadingPanel.SetActive(false);
        _errorPanel.SetActive(false);
    }
}
