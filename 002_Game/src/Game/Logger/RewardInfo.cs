namespace Game.Logger
{
	/// <summary>
	/// One reward line of a battle's result (BattleResultInfo.rewards, premium, repair). Nothing
	/// of the build reads its parts yet: the post-combat screens that do wait out of the build.
	/// </summary>
	public class RewardInfo
	{
	}
}
