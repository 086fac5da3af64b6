/*
 * Chooses which of four league views to show for a clan's league position: all four are hidden
 * first, then exactly one is set up and activated. No division means qualification. A division
 * without a change action means normal progress, or the maximum view when the league manager
 * reports no next division. A pending change action means the transition view. A click opens the
 * clan league list popup.
 */
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using UI_2._0.Specials.Clan.ClanLeagues;
using UnityEngine;
using View.Leagues;

namespace UI_2._0.Specials.Clan.ClanLeagues
{
	public class ClanLeagueStateWidget : MonoBehaviour
	{
		[SerializeField]
		private ClanLeagueTransitionState _leagueTransitionState;
		[SerializeField]
		private ClanLeagueQualificationState _seasonBeginningState;
		[SerializeField]
		private ClanLeagueNormalState _normalState;
		[SerializeField]
		private ClanLeagueMaximumState _maxLeagueAchievedState;

		public void SetLeagueState(ClanLeaguePosition clanLeagueState)
		{
			_maxLeagueAchievedState.gameObject.SetActive(false);
			_leagueTransitionState.gameObject.SetActive(false);
			_seasonBeginningState.gameObject.SetActive(false);
			_normalState.gameObject.SetActive(false);

			if (clanLeagueState.Division == null) // Qualification state
			{
				_seasonBeginningState.Setup(clanLeagueState);
				_seasonBeginningState.gameObject.SetActive(true);
			}
			else if (clanLeagueState.ChangeDivision == null) // No challenge
			{
				var nextState = MenuContext.LeagueManager.NextDivision(clanLeagueState.Division, LeagueManager.LeagueType.Clan);
				if (nextState == null) // Max league achieved
				{
					_maxLeagueAchievedState.Setup(clanLeagueState.Division, clanLeagueState.Scores);
					_maxLeagueAchievedState.gameObject.SetActive(true);
				}
				else
				{
					_normalState.SetupForGarage(clanLeagueState, nextState);
					_normalState.gameObject.SetActive(true);
				}
			}
			else // Challenge state
			{
				// The next division passed on here is the change action's target, not the league
				// manager's next division.
				_leagueTransitionState.SetupForGarage(clanLeagueState, clanLeagueState.ChangeDivision.TargetDivision);
				_leagueTransitionState.gameObject.SetActive(true);
			}
		}

		public void OnLeagueClicked()
		{
			ClanLeagueListPopup.Create();
		}
	}
}
