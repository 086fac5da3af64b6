using BattleMechs.Client.Api.V1.Leagues;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The head of the player's league tab: his division's icon and name, and his score.
	/// </summary>
	public class LeagueHeaderElement : MonoBehaviour
	{
		[SerializeField] private LeagueIcon _leagueIcon;
		[SerializeField] private Text _leagueName;
		[SerializeField] private Text _score;

		public void Setup(ScoreboardEntry entry)
		{
			_leagueIcon.TrySetDivision(entry.Division);
			_leagueName.text = LeagueLocUtils.GetDivisionName(entry.Division, LeagueManager.LeagueType.Personal);
			_score.text = entry.Scores.ToString();
		}
	}
}
