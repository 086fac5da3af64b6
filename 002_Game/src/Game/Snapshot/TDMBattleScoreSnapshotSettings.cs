namespace Game.Snapshot
{
	/// <summary>
	/// A team deathmatch's score snapshot settings: the two teams' scores as well.
	/// </summary>
	public class TDMBattleScoreSnapshotSettings : BattleScoreSnapshotSettings
	{
		public int AllyScore;

		public int EnemyScore;
	}
}
