using System;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Core;
using Game.Network;
using Tests.Offers;
using Xunit;

namespace Tests.Squads
{
	/// <summary>
	/// The squad jobs from the start, against the game server stand-in: the player's squad manager
	/// (PlayerContext.SquadManager) creates a squad and invites a player, who joins; the server's
	/// pushes reach the squad; the lead is handed on and the player leaves; the leader's battle
	/// button loads the match on the squad's room.
	/// </summary>
	[Collection("Network")]
	public class SquadJobTests : IDisposable
	{
		private readonly MenuStart _start;
		private readonly long _estimate = GameServer.Server.MatchingEstimateMillis;

		public SquadJobTests()
		{
			// Hangar clients of earlier tests' apps stay on NetworkManager's static reply event
			// (HangarClient leaves it only when finalized) and would take this start's replies.
			typeof(Game.Network.NetworkManager).GetField("OnOperationResponseEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			// The game started as example/ starts it, up to the Menu with the stand-in's player.
			_start = new MenuStart();
			// The hangar's requests go through its Photon room.
			RunFramesUntil(() => ApplicationContext.HangarClient.Connected);
		}

		public void Dispose()
		{
			// The player's context outlives the start: its squad would meet the next start's.
			if (Manager != null)
				Manager.Squad = null;
			_start.Dispose();
			GameServer.Server.MatchingEstimateMillis = _estimate;
		}

		private void RunFramesUntil(Func<bool> done)
		{
			for (int i = 0; i < 1000 && !done(); i++)
				_start.Host.RunFrame();
			Assert.True(done());
		}

		private SquadManager Manager
		{
			get { return PlayerContext.SquadManager; }
		}

		private void CreateSquad()
		{
			var created = false;
			Manager.Create(() => created = true, null);
			RunFramesUntil(() => created && Manager.Squad.SquadSlots != null);
		}

		/// <summary>
		/// The player founds a clan (as its popup does): the squad screen lists its two pilots.
		/// </summary>
		private void FoundClan()
		{
			var founded = false;
			new ClanService().CreateClan(new CreateClanCommand { ClanName = "Iron", ClanAbbreviation = "IRN" }, () => founded = true, null);
			RunFramesUntil(() => founded);
		}

		/// <summary>
		/// The squad made, its screen opens as SquadManager opens it (no hangar button opens it yet).
		/// </summary>
		private void OpenSquadScreen()
		{
			CreateSquad();
			GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.Squad);
			RunFramesUntil(() => _start.Host.Screen().Contains("Hawk"));
		}

		[Fact]
		public void SquadIsCreatedAndAPlayerInvited()
		{
			FoundClan();
			OpenSquadScreen();

			// The friends' list's first row (Hawk) is invited; he takes the invitation a moment later.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadScreen.Invite"));
			RunFramesUntil(() => Manager.Squad.SquadPotentialPlayersCount == 2);
			// His row shows him invited: no invite button any more.
			RunFramesUntil(() => !MenuStart.Press("SquadScreen.Invite"));
			Assert.True(Manager.Squad.IsLeader(Player.id));
			Assert.Equal(1, Manager.Squad.SquadActivePlayersCount);
			RunFramesUntil(() => Manager.Squad.SquadActivePlayersCount == 2);
			Assert.Equal("Hawk", Manager.Squad.SquadSlots[1].PlayerProfile.Player.Name);
			Assert.Contains("OnlineMember", _start.Host.Screen());
		}

		[Fact]
		public void SquadScreenShownAgainKeepsOneElementASlot()
		{
			CreateSquad();
			GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.Squad);
			RunFramesUntil(() => MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == GameUI.ScreensManager.Screens.Squad);
			GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.Garage);
			RunFramesUntil(() => MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == GameUI.ScreensManager.Screens.Garage);

			GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.Squad);
			RunFramesUntil(() => MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == GameUI.ScreensManager.Screens.Squad);
			_start.Host.RunFrame();

			// Each of the screen's four slots holds one player element, however often it opens.
			Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<GameUI.SquadInfoElement>().Length);
		}

		[Fact]
		public void LeaderIsChangedAndThePlayerLeaves()
		{
			FoundClan();
			OpenSquadScreen();
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadScreen.Invite"));
			RunFramesUntil(() => Manager.Squad.SquadActivePlayersCount == 2);

			// The leader leaving a squad of two hands the lead on first (the leadership popup lists
			// the members but him), then leaves for the hangar (the server refuses a leader's leave).
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadScreen.Leave"));
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadLeadershipPopup.TransferAndLeave"));
			RunFramesUntil(() => !SquadManager.HasActiveSquad && _start.Host.Server.PlayersSquad == null);
			RunFramesUntil(() => MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == GameUI.ScreensManager.Screens.Garage);
		}

		/// <summary>
		/// The stand-in's player p3 (Vex) invites the player from a client of that version, for a
		/// minute of the game's server clock (the engine stand-in's frames move it).
		/// </summary>
		private string InviteFromVex(string clientVersion = null)
		{
			return _start.Host.Server.InviteToSquad("p3", clientVersion ?? NetworkManager.instance.gameVersion, NetworkManager.instance.platform,
				ServerTimeUtils.LocalTimeFromServerTime().ToUniversalTime().AddMinutes(1));
		}

		[Fact]
		public void InvitationPushedByTheServerShowsAndIsAccepted()
		{
			string squadId = InviteFromVex();
			RunFramesUntil(() => _start.Host.Screen().Contains("Vex"));

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadInvitePopup.Join"));
			RunFramesUntil(() => SquadManager.HasActiveSquad && Manager.Squad.SquadSlots != null);

			Assert.Equal(squadId, Manager.Squad.SquadID);
			Assert.True(Manager.Squad.IsLeader("p3"));
			Assert.Equal(2, Manager.Squad.SquadActivePlayersCount);
			// The squad screen opens on the squad joined.
			RunFramesUntil(() => MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == GameUI.ScreensManager.Screens.Squad);
			RunFramesUntil(() => _start.Host.Screen().Contains("Name \"Vex\""));
		}

		[Fact]
		public void InvitationPushedByTheServerIsRejected()
		{
			string squadId = InviteFromVex();
			RunFramesUntil(() => _start.Host.Screen().Contains("Vex"));

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadInvitePopup.Decline"));
			RunFramesUntil(() => _start.Host.Server.SquadSlot(squadId, Player.id) is Squad.RejectedInvite);

			Assert.False(SquadManager.HasActiveSquad);
			Assert.DoesNotContain("Vex", _start.Host.Screen());
		}

		[Fact]
		public void InvitationFromAnotherVersionIsRejectedUnseen()
		{
			string squadId = InviteFromVex("0.0.1");

			RunFramesUntil(() => _start.Host.Server.SquadSlot(squadId, Player.id) is Squad.RejectedInvite);
			Assert.DoesNotContain("Vex", _start.Host.Screen());
		}

		[Fact]
		public void SquadIsRejoinedAfterALostConnection()
		{
			CreateSquad();
			Manager.Invite("p2", Relation.Friend, null, null);
			RunFramesUntil(() => Manager.Squad.SquadActivePlayersCount == 2);
			Manager.Invite("p4", Relation.Friend, null, null);
			RunFramesUntil(() => Manager.Squad.SquadPotentialPlayersCount == 3);

			// The connection drops; p4 joins meanwhile, and the push of it is lost.
			PhotonNetwork.Disconnect();
			RunFramesUntil(() => _start.Host.Screen().Contains("Back to your squad?"));
			System.Threading.Thread.Sleep(1200);

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadReconnectPopup.Rejoin"));
			RunFramesUntil(() => Manager.Squad.SquadActivePlayersCount == 3 && !_start.Host.Screen().Contains("Back to your squad?"));
			Assert.True(SquadManager.HasActiveSquad);
			Assert.True(ApplicationContext.HangarClient.Connected);
		}

		[Fact]
		public void TheLeadersBattleButtonLoadsTheMatchOnTheSquadsRoom()
		{
			GameServer.Server.MatchingEstimateMillis = 1000;
			CreateSquad();
			GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.Squad);

			// The squad waits in matchmaking (the server's push of its start), then gets its room.
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadScreen.ToBattle"));
			RunFramesUntil(() => MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == GameUI.ScreensManager.Screens.MatchmakingSquad
				&& Manager.Squad.Squad.MillisSinceMatchingStart.HasValue);
			RunFramesUntil(() => Game.Match.Match.instance != null && Game.Match.Match.instance.matchState == Game.Match.MatchState.InProgress);

			Assert.Equal("Springfield", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.IsType<Game.Match.KOHBotMatch>(Game.Match.Match.instance);
			Assert.Equal(_start.Host.Server.PlayersSquad.InGame.GameId, PhotonNetwork.room.name);
			Assert.Null(Manager.Squad.Squad.MillisSinceMatchingStart);
		}

		[Fact]
		public void AMembersBattleIsRefusedAndTheSquadErrorLeavesTheSquad()
		{
			CreateSquad();
			Manager.Invite("p2", Relation.Friend, null, null);
			RunFramesUntil(() => Manager.Squad.SquadActivePlayersCount == 2);
			// The lead passes to Rook on the server and its push is lost: the screen still gives
			// the player the leader's button.
			_start.Host.Server.PlayersSquad.Slots.Reverse();
			GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.Squad);

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadScreen.ToBattle"));
			RunFramesUntil(() => _start.Host.Screen().Contains("The squad has broken up"));
			Assert.Null(_start.Host.Server.PlayersSquad.MillisSinceMatchingStart);

			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=SquadNotificationPopup.Ok"));
			RunFramesUntil(() => !SquadManager.HasActiveSquad && _start.Host.Server.PlayersSquad == null);
			RunFramesUntil(() => MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == GameUI.ScreensManager.Screens.Garage);
		}

		[Fact]
		public void SquadChatMessageIsSentAndListed()
		{
			CreateSquad();
			RunFramesUntil(() => MenuContext.ChatManager.SquadChat != null);
			IChat chat = MenuContext.ChatManager.SquadChat;

			chat.Send("Meet at the bridge");
			RunFramesUntil(() => chat.Messages.Count == 1);

			Assert.Equal(ChatType.Squad, chat.GetChatType);
			Assert.Equal("Meet at the bridge", chat.Messages[0].Message.Text);
		}
	}
}
