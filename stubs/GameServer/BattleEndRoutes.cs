// Stands in for the game server's battle result when no result was set for the battle.
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;

namespace GameServer
{
	/// <summary>
	/// A battle's result when no NextBattleResult is set: complete, the player's score line on team
	/// 0 (no happening currency won) and the battle's TOTAL reward.
	/// </summary>
	internal sealed partial class Routes
	{
		private BattleResultMessage DefaultBattleResult()
		{
			return new BattleResultMessage
			{
				complete = true,
				scores = new Collection<ScoreLineMessage>
				{
					new ScoreLineMessage { teamId = "0", playerId = Data.Player.id, money = new Collection<IdWithLong> { new IdWithLong { id = "soft" } } }
				},
				rewards = new Collection<Reward> { new Reward { rewardType = "TOTAL", softAmount = 100, expAmount = 10 } },
				TeamScores = new[] { 0, 0 }
			};
		}
	}
}
