using BattleMechs.Client.Api.V1.Matchmaking2;

namespace GameUI
{
	/// <summary>
	/// The search the battle button opens: shown, it queues the player on the game server through
	/// the hangar's matchmaker (MatchMakingController.Matchmaker), which loads the match once the
	/// server made its room; a refused search goes back to the screen before.
	/// </summary>
	public class MatchmakingScreen : UIScreen
	{
		public override void OnScreenShowed()
		{
			base.OnScreenShowed();
			MatchMakingController.Matchmaker.StartMatchmaking(GameMode.KingOfTheHill, () => FindObjectOfType<ScreensManager>().ShowPrevScreen());
		}
	}
}
