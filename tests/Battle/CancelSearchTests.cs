using GameUI;
using Tests.Offers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// A search cancelled from its popup, from the start as example/ runs it: the player leaves the
	/// server's queue, the hangar shows again and Play searches anew.
	/// </summary>
	[Collection("Network")]
	public class CancelSearchTests
	{
		[Fact]
		public void ACancelledSearchGoesBackToTheHangar()
		{
			var estimate = GameServer.Server.MatchingEstimateMillis;
			GameServer.Server.MatchingEstimateMillis = 500;
			try
			{
				using (var start = new MenuStart())
				{
					var screens = Object.FindObjectOfType<ScreensManager>();
					Assert.EndsWith("passed", start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
					start.WaitFor(() => MatchMakingController.Matchmaker.State == MatchmakerState.Joined);

					Assert.EndsWith("passed", start.Host.RunStep("ButtonClick testPathKey=MatchmakingPopup.Cancel"));
					start.WaitFor(() => !screens.InTransition && start.Host.Server.QueuedFor == null);
					Assert.Equal(ScreensManager.Screens.Garage, screens.currentScreen.ScreenType);
					Assert.Equal(MatchmakerState.Idle, MatchMakingController.Matchmaker.State);
					Assert.Null(start.Host.Server.QueuedFor);
					System.Threading.Thread.Sleep((int)GameServer.Server.MatchingEstimateMillis + 200);
					start.Host.RunFrame();
					Assert.NotEqual("Springfield", SceneManager.GetActiveScene().name);
					Assert.Equal(MatchmakerState.Idle, MatchMakingController.Matchmaker.State);

					Assert.EndsWith("passed", start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
					start.WaitFor(() => MatchMakingController.Matchmaker.State == MatchmakerState.Joined);
					Assert.NotNull(start.Host.Server.QueuedFor);
				}
			}
			finally
			{
				GameServer.Server.MatchingEstimateMillis = estimate;
			}
		}
	}
}
