using BattleMechs.Client.Api.V1.Leagues;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A row of a league scoreboard; each row type lays out the entry at its position its own way.
	/// </summary>
	public abstract class LeagueBaseListElement : MonoBehaviour
	{
		protected ScoreboardEntry _score;

		public abstract void Setup(int position, ScoreboardEntry score);
	}
}
