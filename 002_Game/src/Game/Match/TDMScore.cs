namespace Game.Match
{
	/// <summary>
	/// A team deathmatch score seen from the local player's side.
	/// </summary>
	public struct TDMScore
	{
		public int Allies;
		public int Enemies;
	}
}
