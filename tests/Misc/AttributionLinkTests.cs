using System.Diagnostics;
using System.Threading;
using BattleMechs.Client;
using Game.Core;
using Tests.Network;
using UnityEngine;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// An advertising link the game is opened with is recorded on the server (CommonResource) and
	/// its campaign kept until the player is loaded.
	/// </summary>
	[Collection("Network")]
	public class AttributionLinkTests
	{
		[Fact]
		public void LinkIsRecordedAndItsCampaignWaitsForThePlayer()
		{
			EngineLoop.Reset();
			ApplicationContext.Manager = new Tasks.Manager();
			new GameObject("Client").AddComponent<Client>();
			using (var server = new LoopbackServer())
			{
				RestApiClient.API_URL = server.Url;

				var attributes = DeeplinkingUtils.ParseAttributionLink("https://game.test/open?c=spring&x=1");
				var watch = Stopwatch.StartNew();
				while (server.Requests.Count == 0 && watch.ElapsedMilliseconds < 5000)
				{
					EngineLoop.RunFrame();
					Thread.Sleep(2);
				}

				Assert.Equal("spring", attributes["campaign"]);
				Assert.Single(attributes);
				Assert.True(DeeplinkingUtils.HasReattributionCampaign);
				Assert.StartsWith("POST /api/common/registeradvertisinglink ", server.Requests[0]);
				Assert.Contains("https://game.test/open?c=spring", server.Requests[0]);
			}
		}
	}
}
