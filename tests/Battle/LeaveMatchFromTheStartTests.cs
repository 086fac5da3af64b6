using Game.Match;
using GameUI;
using Tests.Offers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The pause menu leaves a match, from the start as example/ runs it: the Menu's hangar shows
	/// again and Play searches anew.
	/// </summary>
	[Collection("Network")]
	public class LeaveMatchFromTheStartTests
	{
		[Fact]
		public void ThePauseMenuLeavesTheMatchAndPlaySearchesAgain()
		{
			var estimate = GameServer.Server.MatchingEstimateMillis;
			GameServer.Server.MatchingEstimateMillis = 500;
			try
			{
				using (var start = new MenuStart())
				{
					Assert.EndsWith("passed", start.Host.RunStep("ButtonClick testPathKey=Hangar.Battle"));
					start.WaitFor(() => Match.instance != null && Match.instance.matchState == MatchState.InProgress);
					Assert.Equal("Springfield", SceneManager.GetActiveScene().name);

					Assert.EndsWith("passed", start.Host.RunStep("ButtonClick testPathKey=PauseMenu.Menu"));
					Assert.EndsWith("passed", start.Host.RunStep("ButtonClick testPathKey=PauseMenu.Leave"));
					ScreensManager screens = null;
					start.WaitFor(() => (screens = Object.FindObjectOfType<ScreensManager>()) != null && screens.currentScreen != null && !screens.InTransition);
					Assert.Equal("Menu", SceneManager.GetActiveScene().name);
					Assert.Equal(ScreensManager.Screens.Garage, screens.currentScreen.ScreenType);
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
