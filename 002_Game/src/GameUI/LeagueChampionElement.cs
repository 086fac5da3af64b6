using BattleMechs.Client.Api.V1.Leagues;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The top division's panel: the champion's score and his legendary trophies.
	/// </summary>
	public class LeagueChampionElement : MonoBehaviour
	{
		[SerializeField] private Text _score;
		[SerializeField] private Text _trophies;

		public void Setup(ScoreboardEntry entry)
		{
			_score.text = entry.Scores.ToString();
			_trophies.text = entry.LegendaryTrophies.ToString();
		}
	}
}
