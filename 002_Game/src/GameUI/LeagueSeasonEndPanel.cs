/*
 * Shows the end of the player's previous season: the previous division's name and icon, the games
 * left until a division change, the hard, soft and Wp rewards, and a season countdown that
 * refreshes while the panel is enabled. Setup reads the local player's entry from the scoreboard
 * and activates the panel itself.
 */
using System.Collections;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Types;
using Game;
using Game.Core;
using Game.UI.Shared;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using View.Leagues;

namespace GameUI
{
    public class LeagueSeasonEndPanel : MonoBehaviour
    {
        [SerializeField] private LeagueIcon _leagueIcon;
        [SerializeField] private Text _leagueName;
        [SerializeField] private Text _rewardHc;
        [SerializeField] private Text _rewardSc;
        [SerializeField] private Text _rewardWp;
        [SerializeField] private Text _battleCounter;
        [SerializeField] private Text _timer;

        private ScoreboardEntry _scoreboardEntry;

        private const string InsetMyLeagueTimerTag = "league/inset_my_league_timer";

        public void Setup(DivisionScoreboard scores)
        {
            gameObject.SetActive(true);
            _scoreboardEntry = MenuContext.LeagueManager.FindPlayerInScoreboard(Player.id, scores);
            _leagueName.text = LeagueLocUtils.GetPersonalDivisionLocalizationString(_scoreboardEntry.PreviousDivision);
            _leagueIcon.TrySetDivision(_scoreboardEntry.PreviousDivision);
            _battleCounter.text = _scoreboardEntry.ChangeDivision.GamesToChange.ToString();

            _rewardHc.text = UIUtils.GetFormattedStringForMoney(_scoreboardEntry.PreviousSeasonEndReward.Hard.Value);
            // A reward of zero or below hides the label's parent object, taking the amount's whole
            // row out of view; the text is still set first.
            if (_scoreboardEntry.PreviousSeasonEndReward.Hard <= 0)
            {
                _rewardHc.gameObject.transform.parent.gameObject.SetActive(false);
            }

            _rewardSc.text = UIUtils.GetFormattedStringForMoney(_scoreboardEntry.PreviousSeasonEndReward.Soft.Value);
            if (_scoreboardEntry.PreviousSeasonEndReward.Soft <= 0)
            {
                _rewardSc.gameObject.transform.parent.gameObject.SetActive(false);
            }

            _rewardWp.text = UIUtils.GetFormattedStringForMoney(_scoreboardEntry.PreviousSeasonEndReward.Wp.Value);
            if (_scoreboardEntry.PreviousSeasonEndReward.Wp <= 0)
            {
                _rewardWp.gameObject.transform.parent.gameObject.SetActive(false);
            }
        }

        public void OnQuestionClick()
        {
            PersonalLeagueListPopup.Create(MenuContext.LeagueManager.Leagues[LeagueManager.LeagueType.Personal], _scoreboardEntry);
        }

        private void OnDestroy()
        {
            _leagueIcon = null;
        }

        /// <summary>
        /// The countdown starts each time the panel becomes active, including the activation inside
        /// Setup.
        /// </summary>
        private void OnEnable()
        {
            StartCoroutine(TimerCoroutine());
        }

        private void OnDisable()
        {
            StopCoroutine(TimerCoroutine());
        }

        private IEnumerator TimerCoroutine()
        {
            // Refreshes the text once per second, formatting SeasonCountdown as seconds inside the
            // localized timer string. The loop ends at the first check that finds a negative
            // countdown, and the last text stays on screen.
            while (MenuContext.LeagueManager.SeasonCountdown >= 0)
            {
                _timer.text = Game.Localization.Localization.GetFormattedText(InsetMyLeagueTimerTag, false, UIUtils
                    .GetStringForSeconds((float) MenuContext.LeagueManager.SeasonCountdown));
                yield return new WaitForSeconds(1.0f);
            }
        }
    }
}
