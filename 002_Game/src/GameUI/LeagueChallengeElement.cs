using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The player's challenge: the division a rise (or a fall) leads to and the games left to
	/// settle it; in a normal season state, the next division up with no games to count.
	/// </summary>
	public class LeagueChallengeElement : MonoBehaviour
	{
		[SerializeField] private LeagueIcon _targetIcon;
		[SerializeField] private Text _targetName;
		[SerializeField] private Text _gamesToChange;
		[SerializeField] private GameObject _increase;
		[SerializeField] private GameObject _decrease;

		/// <summary>
		/// The next division up is read from the season's divisions, so it is shown once they are
		/// known (the screen may still be fetching them).
		/// </summary>
		public void Setup(ScoreboardEntry entry, LeagueManager.PlayerSeasonState state)
		{
			bool challenged = entry.ChangeDivision != null &&
				(state == LeagueManager.PlayerSeasonState.ChallengeIncrease || state == LeagueManager.PlayerSeasonState.ChallengeDecrease);

			_increase.SetActive(state != LeagueManager.PlayerSeasonState.ChallengeDecrease);
			_decrease.SetActive(state == LeagueManager.PlayerSeasonState.ChallengeDecrease);
			_gamesToChange.gameObject.SetActive(challenged);
			_gamesToChange.text = challenged ? entry.ChangeDivision.GamesToChange.ToString() : string.Empty;
			if (challenged)
			{
				ShowTarget(entry.ChangeDivision.TargetDivision);
				return;
			}
			MenuContext.LeagueManager.GetDivisions(divisions =>
			{
				if (this != null)
				{
					ShowTarget(MenuContext.LeagueManager.NextDivision(entry.Division, LeagueManager.LeagueType.Personal));
				}
			}, null);
		}

		private void ShowTarget(DivisionInfo target)
		{
			_targetIcon.TrySetDivision(target);
			_targetName.text = target != null ? LeagueLocUtils.GetDivisionName(target, LeagueManager.LeagueType.Personal) : string.Empty;
		}
	}
}
