/*
 * Fills the player's own league view. It picks between the champion and challenge panels from the
 * season state and the division's league name, sets up the header and lists the division
 * scoreboard as member rows. Setup stores the player's entry, which OnQuestionClick later passes
 * to the league list popup, so Setup must run before the question button is used.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Leagues;
using Game;
using Game.Core;
using Game.Mail;
using Game.Mission;
using Game.UI.Shared;
using Scripts.Utils;
using UnityEngine;
using View.Leagues;

namespace GameUI
{
    public class LeagueMyPanel : MonoBehaviour
    {
        [SerializeField] private RectTransform _scoreboardContent;

        [SerializeField] private LeagueHeaderElement _myHeader;
        [SerializeField] private LeagueChallengeElement _challengePanel;
        [SerializeField] private LeagueChampionElement _championPanel;

        private ScoreboardEntry _scoreboardEntry;

        /// <summary>
        /// Compared exactly against Division.League; only a player in the Normal state in this
        /// league sees the champion panel.
        /// </summary>
        private const string ChampionLeagueName = "CHAMPION";
        private const string MyListElementPrefabPath
            = "UI/ListElements/League/LeagueMemberListElement";

        public void Setup(DivisionScoreboard divisionScoreboard, ScoreboardEntry scoreboardEntry)
        {
            _scoreboardEntry = scoreboardEntry;

            var state = MenuContext.LeagueManager.GetSeasonState(_scoreboardEntry);

            // Calling Equals on the constant keeps a null League from throwing. Every other case,
            // including Normal outside CHAMPION, goes to the challenge panel with the state passed
            // along.
            if (state == LeagueManager.PlayerSeasonState.Normal && ChampionLeagueName.Equals(_scoreboardEntry.Division.League))
            {
                _championPanel.Setup(_scoreboardEntry);
                _championPanel.gameObject.SetActive(true);
                _challengePanel.gameObject.SetActive(false);
            }
            else
            {
                _challengePanel.Setup(_scoreboardEntry, state);
                _challengePanel.gameObject.SetActive(true);
                _championPanel.gameObject.SetActive(false);
            }

            _myHeader.Setup(_scoreboardEntry);

            FillList(divisionScoreboard.Scoreboard, _scoreboardContent, MyListElementPrefabPath);
        }

        public void OnQuestionClick()
        {
            PersonalLeagueListPopup.Create(MenuContext.LeagueManager.Leagues[LeagueManager.LeagueType.Personal], _scoreboardEntry);
        }

        /// <summary>
        /// Brings the children of rect in line with scores. A null list clears every child.
        /// Otherwise, children whose sibling index is at or beyond the list length are destroyed,
        /// existing rows are reused and missing rows are instantiated from prefabPath and parented
        /// with their local layout kept.
        /// </summary>
        protected virtual void FillList(List<ScoreboardEntry> scores, RectTransform rect, string prefabPath)
        {
            var position = 1;

            if (scores == null)
            {
                foreach (RectTransform child in rect)
                {
                    Destroy(child.gameObject);
                }
                return;
            }

            foreach (RectTransform child in rect)
            {
                if (child.GetSiblingIndex() >= scores.Count)
                {
                    Destroy(child.gameObject);
                }
            }

            for (var i = 0; i < scores.Count; i++)
            {
                LeagueBaseListElement el = null;
                if (i < rect.childCount)
                {
                    el = rect.GetChild(i).GetComponent<LeagueBaseListElement>();
                }
                else
                {
                    var go = UIUtils.InstantinateElement(prefabPath);
                    if (go != null)
                    {
                        go.transform.SetParent(rect, false);
                        el = go.GetComponent<LeagueBaseListElement>();
                    }
                }

                if (el != null)
                {
                    el.Setup(position, scores[i]);
                    position++;
                }
            }
        }
    }
}
