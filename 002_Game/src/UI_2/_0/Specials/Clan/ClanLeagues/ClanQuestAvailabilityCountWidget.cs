/*
 * Shows a "+N" badge with the number of clan quests tied to a given clan league division. The
 * widget is hidden as soon as a division is set and becomes visible only after the divisions load,
 * the division is found among clan leagues, and the computed count is positive.
 */
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace UI_2._0.Specials.Clan.ClanLeagues
{
    public class ClanQuestAvailabilityCountWidget : MonoBehaviour
    {
        [SerializeField] private Text _counter;

        private DivisionInfo _division;

        public void SetForLeague(DivisionInfo division)
        {
            gameObject.SetActive(false);
            _division = division;
            MenuContext.LeagueManager.GetDivisions(GetDivisionsListSuccess, null);
        }

        /// <summary>
        /// ClanLeagueToQuestNumber is read in order as running totals, so a league's count is its
        /// value minus the previous entry's. Example: entries 3 then 7, with the division's league
        /// second, give 7 - 3 = 4 and show "+4". A league missing from the list leaves 0 and the
        /// badge stays hidden.
        /// </summary>
        private void GetDivisionsListSuccess(DivisionsConfig divisions)
        {
            var leagues = MenuContext.LeagueManager.Leagues[LeagueManager.LeagueType.Clan];
            var found = leagues.FindIndex(x => (x.League == _division.League) && (x.Number == _division.Number));
            if (found < 0) return;

            var playerParams = Player.CustomParamsData.ClanLeagueToQuestNumber;
            long previousLeagueQuestNumber = 0;
            long currentQuestNumber = 0;
            for (var i = 0; i < playerParams.Count; i++)
            {
                var leagueToQuestNumber = playerParams[i];
                if (leagueToQuestNumber.id == _division.League)
                {
                    currentQuestNumber = leagueToQuestNumber.value - previousLeagueQuestNumber;
                    break;
                }
                else
                {
                    previousLeagueQuestNumber = leagueToQuestNumber.value;
                }
            }

            if (currentQuestNumber > 0)
            {
                gameObject.SetActive(true);
                _counter.text = $"+{currentQuestNumber}";
            }
        }
    }
}
