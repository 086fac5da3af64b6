using BattleMechs.Client.Api.V1.Leagues;

namespace GameUI
{
	/// <summary>
	/// Helpers of the league widgets.
	/// </summary>
	public static class LeagueUIUtils
	{
		/// <summary>
		/// The score a progress bar over the division fills at: the first score of the division
		/// above (a division of 1000 to 1499 gives 1500).
		/// </summary>
		public static int GetNextDivisionScoreCap(DivisionInfo division)
		{
			return division.ScoresEnd + 1;
		}
	}
}
