/*
 * Fills the clan league progress view: current and next division icons and names, a progress bar
 * toward a score cap, and a heading saying whether the next division is above or below.
 * SetupForGarage works from a stored league position. SetupForPostcombat works from a battle's
 * from and to transition and also draws a second bar for the new score. Both choose the division
 * the bar is measured in: the current one while the score lies inside its range, or the next one
 * once the score has left it.
 */
using Solvovel.App.Components.Links.Common;
using Message = BattleMechs.Client.Message;
using UnityEngine;
using UnityEngine.UI;
using MVCS.View.Chest.Widgets;
using GameUI;
using Game.Localization;
using BattleMechs.Client.Api.V1.Leagues;

namespace UI_2._0.Specials.Clan.ClanLeagues
{
	public class ClanLeagueNormalState : MonoBehaviour
	{
		[SerializeField]
		private ProgressBarWidget _progressBarWidget;
		[SerializeField]
		private LeagueIcon _currentLeague;
		[SerializeField]
		private LeagueIcon _nextLeague;
		[SerializeField]
		private Text _currentDivision;
		[SerializeField]
		private Text _nextDivision;
		[SerializeField]
		private Text _titleNextPrevRank;
		[SerializeField]
		private LeagueIconCollection _nameColors;

		[Header("Optional")]
		[SerializeField]
		private Text _titleText;
		[SerializeField]
		private ProgressBarWidget _progressBarWidgetNewProgress;

		private const string ProgressTitle = "clan/league/postCombat/progress";
		private const string NextTitle = "clan/league/titleNext";
		private const string PrevTitle = "clan/league/titlePrevious";

		public void SetTitleText(string text)
		{
			_titleText.TrySetText(text);
		}

		public void SetupForGarage(ClanLeaguePosition leaguePosition, DivisionInfo nextDivision)
		{
			// Next when the next division starts at or above the current start, otherwise
			// Previous; for example, a current start of 1000 gives Next for a next start of 1500
			// and Previous for 500.
			_titleNextPrevRank.TrySetText(leaguePosition.Division.ScoresStart <= nextDivision.ScoresStart
				? Localization.GetText(NextTitle)
				: Localization.GetText(PrevTitle));

			// A score outside ScoresStart..ScoresEnd switches the bar to the next division; with a
			// range of 1000-1499, a score of 1520 is measured against the next division.
			var shownDivision = leaguePosition.Scores > leaguePosition.Division.ScoresEnd ||
				leaguePosition.Scores < leaguePosition.Division.ScoresStart
				? nextDivision
				: leaguePosition.Division;

			var cap = LeagueUIUtils.GetNextDivisionScoreCap(shownDivision);
			// The bar runs from the shown division's start to the cap derived for it, filled to
			// the current score.
			_progressBarWidget.SetValue(shownDivision.ScoresStart, leaguePosition.Scores, cap);
			_currentLeague.TrySetDivision(leaguePosition.Division);
			_nextLeague.TrySetDivision(nextDivision);
			_currentDivision.text = LeagueLocUtils.GetDivisionName(leaguePosition.Division, LeagueManager.LeagueType.Clan);
			_currentDivision.color = _nameColors.GetColor(leaguePosition.Division.League);
			_nextDivision.text = LeagueLocUtils.GetDivisionName(nextDivision, LeagueManager.LeagueType.Clan);
			_nextDivision.color = _nameColors.GetColor(nextDivision.League);
		}

		public void SetupForPostcombat(Message.battle.League.TransitionMessage transition, DivisionInfo nextDivision)
		{
			SetTitleText(Localization.Localize(ProgressTitle));

			_titleNextPrevRank.TrySetText(transition.To.Division.ScoresStart <= nextDivision.ScoresStart
				? Localization.GetText(NextTitle)
				: Localization.GetText(PrevTitle));

			var fromVm = transition.From;
			var toVm = transition.To;

			// When the pre-battle division is known and starts where the new one does, the bar is
			// measured as in the garage view; otherwise it uses the new division's own range.
			if (fromVm.Division != null && fromVm.Division.ScoresStart == toVm.Division.ScoresStart)
			{
				// Should be the same as `Garage` at first
				var shownFromDivision = fromVm.Scores > fromVm.Division.ScoresEnd ||
					fromVm.Scores < fromVm.Division.ScoresStart
					? nextDivision
					: fromVm.Division;
				var cap = LeagueUIUtils.GetNextDivisionScoreCap(shownFromDivision);
				_progressBarWidget.SetValue(shownFromDivision.ScoresStart, fromVm.Scores, cap);
				// The main bar keeps the old score while its text and the second bar show the new
				// one, all on the same start and cap, so the two bars differ by the score change.
				_progressBarWidget.SetText(toVm.Scores, cap);
				_progressBarWidgetNewProgress.SetValue(shownFromDivision.ScoresStart, toVm.Scores, cap);
			}
			else
			{
				// Here all three values use the new division's start, with its end as the cap.
				_progressBarWidget.SetValue(toVm.Division.ScoresStart, toVm.Scores, toVm.Division.ScoresEnd);
				_progressBarWidget.SetText(toVm.Scores, toVm.Division.ScoresEnd);
				_progressBarWidgetNewProgress.SetValue(toVm.Division.ScoresStart, toVm.Scores, toVm.Division.ScoresEnd);
			}
			// Icons and names always describe the post-battle division.
			_currentLeague.TrySetDivision(toVm.Division);
			_nextLeague.TrySetDivision(nextDivision);
			_currentDivision.text = LeagueLocUtils.GetDivisionName(toVm.Division, LeagueManager.LeagueType.Clan);
			_currentDivision.color = _nameColors.GetColor(toVm.Division.League);
			_nextDivision.text = LeagueLocUtils.GetDivisionName(nextDivision, LeagueManager.LeagueType.Clan);
			_nextDivision.color = _nameColors.GetColor(nextDivision.League);
		}
	}
}
