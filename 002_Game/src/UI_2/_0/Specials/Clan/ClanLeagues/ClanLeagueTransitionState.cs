/*
 * Shows a pending division change for a clan. It reuses the normal progress view for bars and
 * names, then adds the battles left, a hint and a score threshold. Going up is decided by
 * comparing the target division's start with the current one's start. Going up shows the target's
 * ScoresStart as the threshold, and going down shows its ScoresEnd. The post-combat variant also
 * sets the title and hides the optional timer.
 */
using Message = BattleMechs.Client.Message;
using UnityEngine;
using UnityEngine.UI;
using Game.Localization;
using BattleMechs.Client.Api.V1.Leagues;
using Solvovel.App.Utils.Extensions;

namespace UI_2._0.Specials.Clan.ClanLeagues
{
	public class ClanLeagueTransitionState : MonoBehaviour
	{
		[SerializeField]
		private GameObject _battlesLeftPanel;
		[SerializeField]
		private Text _battlesLeftText;
		[SerializeField]
		private ClanLeagueNormalState _normalState;
		[SerializeField]
		private Text _hintText;
		[SerializeField]
		private Text _scoresToKeep;
		[SerializeField]
		private CanvasGroup _battleLeftCanvasGroup;

		[Header("Optional")]
		[SerializeField]
		private GameObject _timerObject;

		private const string TransitionTextKey = "league/test_header_test";
		private const string ChallengeRankUpHint = "clan/league/challengeRank";
		private const string ChallengeRankDownHint = "clan/league/challengeRankDown";

		public void SetupForGarage(ClanLeaguePosition leaguePosition, DivisionInfo nextDivision)
		{
			_normalState.SetupForGarage(leaguePosition, nextDivision);
			// For example, a current division starting at 1000 and a target starting at 1500
			// counts as going up, so 1500 is shown with the rank-up hint.
			Setup(leaguePosition.ChangeDivision, nextDivision, nextDivision.ScoresStart > leaguePosition.Division.ScoresStart);
		}

		public void SetupForPostcombat(Message.battle.League.ClanLeagueResultMessage leaguePosition, DivisionInfo nextDivision)
		{
			_normalState.SetTitleText(Localization.Localize(TransitionTextKey));
			_normalState.SetupForPostcombat(leaguePosition.Transition, nextDivision);

			_timerObject.TrySetActive(false);

			// Post-combat compares against the division reached after the battle.
			Setup(leaguePosition.ChangeDivision, nextDivision, nextDivision.ScoresStart > leaguePosition.Transition.To.Division.ScoresStart);
		}

		private void Setup(ChangeDivisionAction changeDivision, DivisionInfo nextDivision, bool isGoingUp)
		{
			_normalState.gameObject.SetActive(true);
			_battlesLeftPanel.gameObject.SetActive(true);
			// The battles-left group is always dimmed to half opacity in this view.
			_battleLeftCanvasGroup.alpha = 0.5f;
			_battlesLeftText.text = changeDivision.GamesToChange.ToString();
			if (isGoingUp)
			{
				_scoresToKeep.text = nextDivision.ScoresStart.ToString();
				_hintText.text = Localization.Localize(ChallengeRankUpHint);
			}
			else
			{
				_scoresToKeep.text = nextDivision.ScoresEnd.ToString();
				_hintText.text = Localization.Localize(ChallengeRankDownHint);
			}
		}
	}
}
