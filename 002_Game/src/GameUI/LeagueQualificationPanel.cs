/*
 * Shows how many games remain before qualification, read from the local player's entry in the
 * given scoreboard. Setup activates the panel itself and stores that entry, which OnQuestionClick
 * passes to the personal league list popup.
 */
using BattleMechs.Client.Api.V1.Leagues;
using Game;
using Game.Core;
using Game.UI.Shared;
using UnityEngine;
using UnityEngine.UI;
using View.Leagues;

namespace GameUI
{
    public class LeagueQualificationPanel : MonoBehaviour
    {
        [SerializeField] private Text _gamesForQualification;

        private ScoreboardEntry _scoreboardEntry;

        public void Setup(DivisionScoreboard scores)
        {
            gameObject.SetActive(true);
            _scoreboardEntry = MenuContext.LeagueManager.FindPlayerInScoreboard(Player.id, scores);
            _gamesForQualification.text = _scoreboardEntry.ChangeDivision.GamesToChange.ToString();
        }

        public void OnQuestionClick()
        {
            PersonalLeagueListPopup.Create(MenuContext.LeagueManager.Leagues[LeagueManager.LeagueType.Personal], _scoreboardEntry);
        }
    }
}
