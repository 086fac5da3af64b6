using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Leagues;
using Tests.Social;
using UnityEngine;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The end-of-season reward is claimed from the hangar (leagues/GetEndSeasonTransaction).
	/// </summary>
	[Collection("Network")]
	public class SeasonRewardTests : System.IDisposable
	{
		private readonly HangarRoutes _hangar = new HangarRoutes();

		public void Dispose()
		{
			_hangar.Dispose();
		}

#pragma warning disable 618
		private const string Route = Routing.Leagues.GetEndSeasonTransaction;
#pragma warning restore 618

		[Fact]
		public void SeasonEndRewardIsClaimed()
		{
			_hangar.Answers[Route] = new EndSeasonTransaction();
			SeasonRewardRequest claimed = null;
			new SeasonRewardRequest(r => claimed = r).Start();
			EngineLoop.RunUntil(() => claimed != null, 300);

			Assert.NotNull(claimed.Response);
			Assert.Equal(1, _hangar.Count(Route));
		}
	}
}
