/*
 * Drives the friends league tab. It first fetches the friend list, then the scoreboard for those
 * friends, and hands the result to the friends panel, with loading and error panels around the
 * requests. Showing the tab subscribes to season-reward mail and starts the chain. Hiding it
 * clears the panels, releases all three request holders and unsubscribes.
 */
using System;
using System.Linq;
using BattleMechs.Client.Api.V1.Leagues;
using Game;
using Game.Core;
using Game.Mail;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using ErrorCallback = BattleMechs.Client.ErrorCallback;
using ErrorMessage = BattleMechs.Client.Message.ErrorMessage;
using ResponseError = BattleMechs.Client.Message.ResponseError;

public class LeagueFriendsTab : BaseUIScreenPart, IMailSubscriber<LeagueSeasonRewardMessage>
{
    [SerializeField] private LeagueFriendsPanel _mainPanel;

    [SerializeField] private GameObject _loadingPanel;
    [SerializeField] private GameObject _errorPanel;

    private Holder _leagueGetCurrentDivision;
    private Holder _getScoreboardHolder;
    private Holder _getFriendsHolder;

    protected override void OnShowActions()
    {
        base.OnShowActions();
        MailMessenger.Subscribe(this);
        gameObject.SetActive(true);
        DoRequest();
    }

    protected override void OnHideActions()
    {
        HideAll();
        Holder.SafeRelease(ref _getFriendsHolder);
        Holder.SafeRelease(ref _getScoreboardHolder);
        Holder.SafeRelease(ref _leagueGetCurrentDivision);
        MailMessenger.Unsubscribe(this);
        base.OnHideActions();
    }

    public void OnRefreshButtonClick()
    {
        DoRequest();
    }

    public void MailReceived(LeagueSeasonRewardMessage message)
    {
        if (message.LeagueType == LeagueManager.LeagueType.Personal)
        {
            DoRequest();
        }
    }

    private void DoRequest()
    {
        // Only the friends request guards re-entry, so a scoreboard request that is still running
        // does not block a new chain.
        if (_getFriendsHolder.SafeCheck()) return;
        HideAll();
        _loadingPanel.SetActive(true);
        _getFriendsHolder = MenuContext.FriendsManager.GetFriends(GetFriendsSuccess);
    }

    private void GetFriendsSuccess( System.Collections.Generic.Dictionary< string, SocialFriendInfo > friends )
    {
        // A null dictionary shows the error panel. An empty one skips the scoreboard request and
        // shows an empty scoreboard, which the panel turns into its no-friends view.
        if ( friends == null )
        {
            ShowError();
            return;
        }

        if ( friends.Count == 0 )
            GetScoreboardForPlayersSuccess( new DivisionScoreboard() );
        else
            _getScoreboardHolder = MenuContext.LeagueManager.GetScoreboardForPlayers
                ( friends.Keys.ToList(), GetScoreboardForPlayersSuccess, GetScoreboardForPlayersFail );
    }

    private void GetScoreboardForPlayersSuccess(DivisionScoreboard scores)
    {
        HideAll();
        _mainPanel.gameObject.SetActive(true);

        _mainPanel.Setup(scores);
    }

    /// <summary>
    /// A failed scoreboard request is not shown as an error. The panel opens with an empty
    /// scoreboard instead, so the user sees the no-friends placeholder.
    /// </summary>
    private void GetScoreboardForPlayersFail(int code, ResponseError responseError, ErrorMessage message)
    {
        HideAll();
        _mainPanel.gameObject.SetActive(true);

        _mainPanel.Setup(new DivisionScoreboard());
    }

    private void ShowError()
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
