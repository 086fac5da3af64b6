/*
 * Shows a clan's league when no higher division exists: the division icon, its localized
 * clan-league name tinted by the league colour, and the score.
 */
using Game.Localization;
using GameUI;
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Client.Api.V1.Leagues;

namespace UI_2._0.Specials.Clan.ClanLeagues
{
	public class ClanLeagueMaximumState : MonoBehaviour
	{
		[SerializeField]
		private LeagueIcon _currentLeague;
		[SerializeField]
		private Text _currentDivision;
		[SerializeField]
		private LeagueIconCollection _nameColors;
		[SerializeField]
		private Text _currentScore;

		public void Setup(DivisionInfo currentDivision, int scores)
		{
			_currentLeague.TrySetDivision(currentDivision);
			_currentDivision.text = LeagueLocUtils.GetDivisionName(currentDivision, LeagueManager.LeagueType.Clan);
			_currentDivision.color = _nameColors.GetColor(currentDivision.League);
			// Scores use the same formatter as money amounts.
			_currentScore.text = UIUtils.GetFormattedStringForMoney(scores);
		}
	}
}
