/*
 * Builds the two teams on first use, on consecutive layers from TeamLayerUtils.GetTeamLayer(0),
 * linked by next into a ring back to team 0.
 */
using Game.Utils;

namespace Game.Team
{
	public static class TeamManager
	{
		public const int TeamCount = 2;

		/// <summary>
		/// Static field initializers run before the static constructor body, so this value is ready
		/// there.
		/// </summary>
		private static int _firstTeamLayer = TeamLayerUtils.GetTeamLayer(0);
		private static Team[] _teams = new Team[TeamCount];

		static TeamManager()
		{
			Team lastTeam = new Team(0, _firstTeamLayer);
			_teams[0] = lastTeam;
			for (int i = 1; i < TeamCount; i++)
			{
				Team team = new Team(i, _firstTeamLayer + i);
				lastTeam.next = team;
				lastTeam = team;
				_teams[i] = team;
			}
			lastTeam.next = _teams[0];
		}

		public static Team GetTeamWithIndex(int index)
		{
			return _teams[index];
		}

		public static Team GetTeamWithLayer(int layer)
		{
			// Example: first layer + 1 gives team 1; other layers fail on the array index.
			return _teams[layer - _firstTeamLayer];
		}

		public static void ClearTeams()
		{
			for (int i = 0; i < TeamCount; i++)
			{
				_teams[i].Clear();
			}
		}
	}
}
