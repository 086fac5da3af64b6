using System;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Matchmaking2;
using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Squads
{
	/// <summary>
	/// The duel job from the start, against the game server stand-in: the player's duel manager
	/// (PlayerContext.DuelManager) makes a duel, whose screen invites an opponent found by his tag
	/// (an unknown tag is refused), sets the map and mode, and hands the team's lead to a mate.
	/// </summary>
	[Collection("Network")]
	public class DuelJobTests : IDisposable
	{
		private readonly MenuStart _start;

		public DuelJobTests()
		{
			// Hangar clients of earlier tests' apps stay on NetworkManager's static reply event.
			typeof(Game.Network.NetworkManager).GetField("OnOperationResponseEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			_start = new MenuStart();
			RunFramesUntil(() => ApplicationContext.HangarClient.Connected);
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		private void RunFramesUntil(Func<bool> done)
		{
			for (int i = 0; i < 1000 && !done(); i++)
				_start.Host.RunFrame();
			Assert.True(done());
		}

		private static DuelManager Duels
		{
			get { return PlayerContext.DuelManager; }
		}

		/// <summary>
		/// Switches on the toggle of the row the player taps (no UI test step taps a toggle).
		/// </summary>
		private static void Choose<T>(T[] rows, Predicate<T> tapped) where T : UnityEngine.Component
		{
			System.Array.Find(rows, tapped).GetComponentInChildren<UnityEngine.UI.Toggle>().isOn = true;
		}

		[Fact]
		public void DuelInvitationByIdPreferencesAndTeamLeader()
		{
			// The player's clan (founded as its popup does): the duel screen lists its pilots.
			var done = false;
			new ClanService().CreateClan(new CreateClanCommand { ClanName = "Iron", ClanAbbreviation = "IRN" }, () => done = true, null);
			RunFramesUntil(() => done);
			done = false;
			Duels.Create(() => done = true, null);
			RunFramesUntil(() => done);
			Assert.True(DuelManager.HasValidDuel);
			Assert.Equal(DuelInfo.Role.DuelMaster, Duels.Duel.MyRole);
			// The duel screen opens as the hangar's duel button would open it (no button does yet).
			GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.Duel);
			RunFramesUntil(() => _start.Host.Screen().Contains("Hawk"));

			// The invite-by-id popup (nothing in the build opens it yet) finds the pilot by tag and
			// hands his id on; an unknown tag is refused and said so.
			done = false;
			GameUI.DuelInviteByIdPopup.Create(id => Duels.InviteOpponent(id, () => done = true, null));
			Assert.EndsWith("passed", _start.Host.RunStep("AddTextToInputField testPathKey=DuelInviteByIdPopup.Tag inputValue=Nobody"));
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelInviteByIdPopup.Invite"));
			RunFramesUntil(() => _start.Host.Screen().Contains("No pilot with this tag"));
			Assert.EndsWith("passed", _start.Host.RunStep("AddTextToInputField testPathKey=DuelInviteByIdPopup.Tag inputValue=Rook"));
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelInviteByIdPopup.Invite"));
			RunFramesUntil(() => done);
			Assert.Equal("p2", Duels.Duel.Team2.LeaderId);
			Assert.DoesNotContain("No pilot with this tag", _start.Host.Screen());

			// The screen's map button opens the preferences: the mode chosen lists its maps (after
			// its animation), a map is chosen, Select sets them and the screen names the map.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelScreen.ChangeMap"));
			RunFramesUntil(() => _start.Host.Screen().Contains("DuelChangePreferencesPopup(Clone)Dialog"));
			var preferences = UnityEngine.Object.FindObjectOfType<GameUI.DuelChangePreferencesPopup>();
			Choose(preferences.GetComponentsInChildren<GameUI.DuelModeListElement>(), e => e.Mode == GameMode.KingOfTheHill);
			RunFramesUntil(() => System.Array.Exists(preferences.GetComponentsInChildren<GameUI.DuelMapListElement>(), e => e.Map == "Springfield"));
			Choose(preferences.GetComponentsInChildren<GameUI.DuelMapListElement>(), e => e.Map == "Springfield");
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelPreferencesPopup.Select"));
			RunFramesUntil(() => Duels.Duel.State.DuelPreferences.Location == "Springfield");
			Assert.Equal(GameMode.KingOfTheHill, Duels.Duel.State.DuelPreferences.GameMode);
			Assert.Contains("map/springfield_name", _start.Host.Screen());

			// The list's first clan pilot (Hawk) is invited as a mate and takes it a moment later;
			// the lead goes to him through the screen's team leader button.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelScreen.Invite"));
			RunFramesUntil(() => Duels.Duel.MyTeam.Slots.Count == 2);
			System.Threading.Thread.Sleep(1200);
			done = false;
			Duels.Refresh(() => done = true);
			RunFramesUntil(() => done);
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelScreen.ChangeLeader"));
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelTeamLeaderPopup.Change"));
			RunFramesUntil(() => Duels.Duel.MyRole == DuelInfo.Role.Member);
			Assert.Equal("pilot-2", Duels.Duel.Team1.LeaderId);
		}

		[Fact]
		public void DuelLeftFromItsScreenGoesBackToTheHangar()
		{
			var done = false;
			Duels.Create(() => done = true, null);
			RunFramesUntil(() => done);
			GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.Duel);
			RunFramesUntil(() => MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == GameUI.ScreensManager.Screens.Duel && !MenuContext.CoreGameUI.UIRoot.ScreensManager.InTransition);

			// Alone in his team, the master leaves at once: the hangar, and no duel-is-over notice.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelScreen.Leave"));
			RunFramesUntil(() => !DuelManager.HasValidDuel);
			RunFramesUntil(() => MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == GameUI.ScreensManager.Screens.Garage);
			Assert.DoesNotContain("UniversalPopup", _start.Host.Screen());
		}
	}
}
