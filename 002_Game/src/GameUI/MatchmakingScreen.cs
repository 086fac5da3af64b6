using BattleMechs.Client.Api.V1.Matchmaking2;

namespace GameUI
{
	/// <summary>
	/// The search the battle button opens: shown, it queues the player on the game server through
	/// the hangar's matchmaker (MatchMakingController.Matchmaker), which loads the match once the
	/// server made its room; a refused search goes back to the screen before. Its MatchmakingPopup
	/// cancels: closed, it goes back too, and leaving the screen stops the search.
	/// </summary>
	public class MatchmakingScreen : UIScreen
	{
		private UniversalPopup _popup;

		public override void OnScreenShowed()
		{
			base.OnScreenShowed();
			var modes = MatchMakingController.Instance.GameModes;
			var mode = modes != null && modes.Count > 0 ? modes[0] : GameMode.KingOfTheHill;
			MatchMakingController.Matchmaker.StartMatchmaking(mode, Back);
			_popup = MatchmakingPopup.Create(Back);
			_popup.Bind(null, null, null, Back);
		}

		/// <summary>
		/// Stops the search (a match already loading goes on) and closes the popup (a closed one stays
		/// closed), no longer going back.
		/// </summary>
		public override void Deactivate()
		{
			base.Deactivate();
			MatchMakingController.Matchmaker.StopMatchmaking();
			var popup = _popup;
			_popup = null;
			if (popup != null)
			{
				popup.Bind(null, null, null);
				popup.Close();
			}
		}

		private void Back()
		{
			FindObjectOfType<ScreensManager>().ShowPrevScreen();
		}
	}
}
