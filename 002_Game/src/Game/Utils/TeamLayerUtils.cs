namespace Game.Utils
{
	/// <summary>
	/// Teams take consecutive physics layers from the first user layer (8): team 0 is layer 8,
	/// team 1 is layer 9.
	/// </summary>
	public static class TeamLayerUtils
	{
		private const int FirstTeamLayer = 8;

		public static int GetTeamLayer(int teamIndex)
		{
			return FirstTeamLayer + teamIndex;
		}
	}
}
