using System;
using BattleMechs.Client.Api.V1.Matchmaking2;
using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Squads
{
	/// <summary>
	/// The duel job from the start, against the game server stand-in: the player's duel manager
	/// (PlayerContext.DuelManager) makes a duel, invites an opponent found by his tag (an unknown
	/// tag is refused), sets the map and mode, and hands his team's lead to a mate.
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
			var done = false;
			Duels.Create(() => done = true, null);
			RunFramesUntil(() => done);
			Assert.True(DuelManager.HasValidDuel);
			Assert.Equal(DuelInfo.Role.DuelMaster, Duels.Duel.MyRole);

			// The duel screen's invite-by-id popup finds the pilot by tag and hands his id on; an
			// unknown tag is refused and said so.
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

			// The preferences popup: the mode chosen lists its maps (after its animation), a map is
			// chosen, Select sets them.
			var preferences = GameUI.DuelChangePreferencesPopup.Create();
			RunFramesUntil(() => _start.Host.Screen().Contains("DuelChangePreferencesPopup(Clone)Dialog"));
			Choose(preferences.GetComponentsInChildren<GameUI.DuelModeListElement>(), e => e.Mode == GameMode.KingOfTheHill);
			RunFramesUntil(() => System.Array.Exists(preferences.GetComponentsInChildren<GameUI.DuelMapListElement>(), e => e.Map == "Springfield"));
			Choose(preferences.GetComponentsInChildren<GameUI.DuelMapListElement>(), e => e.Map == "Springfield");
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelPreferencesPopup.Select"));
			RunFramesUntil(() => Duels.Duel.State.DuelPreferences.Location == "Springfield");
			Assert.Equal(GameMode.KingOfTheHill, Duels.Duel.State.DuelPreferences.GameMode);

			// A mate takes the invitation a moment later; the lead goes to him through the team leader
			// popup (the duel screen's), whose first row is the mate.
			Duels.InviteMate("p3", null, null);
			RunFramesUntil(() => Duels.Duel.MyTeam.Slots.Count == 2);
			System.Threading.Thread.Sleep(1200);
			done = false;
			Duels.Refresh(() => done = true);
			RunFramesUntil(() => done);
			done = false;
			GameUI.DuelChangeTeamLeaderPopup.Create(false, () => done = true, null);
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=DuelTeamLeaderPopup.Change"));
			RunFramesUntil(() => done);
			Assert.Equal("p3", Duels.Duel.Team1.LeaderId);
			Assert.Equal(DuelInfo.Role.Member, Duels.Duel.MyRole);
		}
	}
}
