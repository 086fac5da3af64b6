using Game.Match;
using Tests.Offers;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The hangar's battle button, from the start as example/ runs it: the search queues the player
	/// on the server stand-in, whose room (pushed once the estimate passes) loads its map and the
	/// match, which the player joins.
	/// </summary>
	[Collection("Network")]
	public class BattleButtonTests
	{
		[Fact]
		public void TheBattleButtonSearchesLoadsTheMapAndStartsTheMatch()
		{
			var estimate = GameServer.Server.MatchingEstimateMillis;
			GameServer.Server.MatchingEstimateMillis = 500;
			try
			{
				using (var start = new MenuStart())
				{
					Assert.EndsWith("passed", start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
					start.WaitFor(() => MatchMakingController.Matchmaker.State == MatchmakerState.Joined);
					Assert.Equal(GameServer.Server.MatchingEstimateMillis, MatchMakingController.Matchmaker.MillisTillEstimatedMatchingFinish);

					start.WaitFor(() => Match.instance != null && Match.instance.matchState == MatchState.InProgress);

					Assert.Equal("Springfield", SceneManager.GetActiveScene().name);
					Assert.IsType<KingOfTheHillMatch>(Match.instance);
					Assert.StartsWith("room-", PhotonNetwork.room.name);
					Assert.Equal(MatchmakerState.GoingToMatch, MatchMakingController.Matchmaker.State);
				}
			}
			finally
			{
				GameServer.Server.MatchingEstimateMillis = estimate;
			}
		}
	}
}
