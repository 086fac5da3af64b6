/*
 * Drives the personal league tab. When shown, it subscribes to season-reward mail and requests the
 * current division scoreboard behind a loading panel, then shows the qualification, season-end or
 * main panel for the result, or an error panel on failure. Hiding the tab clears every panel,
 * releases the request holder and unsubscribes. A refresh click or a personal-league reward
 * message repeats the request.
 */
using System;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Types;
using Game;
using Game.Core;
using Game.Mail;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using ErrorCallback = BattleMechs.Client.ErrorCallback;
using ErrorMessage = BattleMechs.Client.Message.ErrorMessage;
using ResponseError = BattleMechs.Client.Message.ResponseError;

namespace GameUI
{
    public class LeagueMyTab : BaseUIScreenPart, IMailSubscriber<LeagueSeasonRewardMessage>
    {
        [SerializeField] private LeagueMyPanel _mainPanel;
        [SerializeField] private LeagueQualificationPanel _qualificationPanel;
        [SerializeField] private LeagueSeasonEndPanel _seasonEndPanel;

        [SerializeField] private GameObject _loadingPanel;
        [SerializeField] private GameObject _errorPanel;

        /// <summary>
        /// Holder of the scoreboard request; DoRequest checks it before sending and OnHideActions
        /// releases it.
        /// </summary>
        private Holder _leagueGetCurrentDivision;

        protected override void OnShowActions()
        {
            base.OnShowActions();

            Subscribe();

            gameObject.SetActive(true);

            DoRequest();
        }

        protected override void OnHideActions()
        {
            HideAll();
            _leagueGetCurrentDivision.SafeRelease();

            Unsubscribe();
            base.OnHideActions();
        }

        private void Subscribe()
        {
            MailMessenger.Subscribe(this);
        }

        private void Unsubscribe()
        {
            MailMessenger.Unsubscribe(this);
        }

        /// <summary>
        /// Rewards for other league types are ignored; only personal ones reload this tab.
        /// </summary>
        public void MailReceived(LeagueSeasonRewardMessage message)
        {
            if (message.LeagueType == LeagueManager.LeagueType.Personal)
            {
                DoRequest();
            }
        }

        public void OnRefreshButtonClick()
        {
            DoRequest();
        }

        private void DoRequest()
        {
            // When SafeCheck on the holder returns true, nothing is sent and the current panels
            // stay as they are.
            if (_leagueGetCurrentDivision.SafeCheck()) return;

            HideAll();
            _loadingPanel.SetActive(true);

            _leagueGetCurrentDivision = MenuContext.LeagueManager.GetCurrentDivisionScoreboard
                (GetCurrentDivisionScoreboardSuccess, GetCurrentDivisionScoreboardFail, 0);
        }

        private void GetCurrentDivisionScoreboardSuccess(DivisionScoreboard scores)
        {
            var myState = MenuContext.LeagueManager.FindPlayerInScoreboard(Player.id, scores);

            // The player's own entry decides the view: Qualification with no PreviousDivision
            // shows the qualification panel, Qualification with a previous division shows the
            // season-end panel, and any other state shows the main panel.
            if (MenuContext.LeagueManager.GetSeasonState(myState) ==
                LeagueManager.PlayerSeasonState.Qualification)
            {
                if (myState.PreviousDivision == null)
                {
                    HideAll();
                    _qualificationPanel.Setup(scores);
                }
                else
                {
                    HideAll();
                    _seasonEndPanel.Setup(scores);
                }
            }
            else
            {
                HideAll();
                // The other two panels activate themselves in Setup; the main panel is activated
                // here before its Setup.
                _mainPanel.gameObject.SetActive(true);
                _mainPanel.Setup(scores, myState);
            }
        }

        protected virtual void GetCurrentDivisionScoreboardFail(int code, ResponseError responseError,
            ErrorMessage message)
        {
            HideAll();

            _errorPanel.SetActive(true);
        }

        private void HideAll()
        {
            _mainPanel.gameObject.SetActive(false);
            _qualificationPanel.gameObject.SetActive(false);
            _seasonEndPanel.gameObject.SetActive(false);
            _loadingPanel.SetActive(false);
            _errorPanel.SetActive(false);
        }
    }
}
