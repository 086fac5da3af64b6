/*
 * The constructor starts the game app, a NetworkManager with a master server list on a test
 * platform, and the Battle scene; Dispose disconnects Photon and clears the scene setup, so each
 * test begins unconnected. StartMatch configures a DMMatch on an inactive root so that its MatchId
 * is set before it activates. The tests then run frames and read the match's connection state,
 * leave reason or the active scene, or hook Photon's operation handler, the statistics event and
 * the drop checker's event to see what happens on the network.
 */
using Game.Core;
using Game.Match;
using Game.Network;
using Game.Team;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// A deathmatch (DMMatch) in the Photon stand-in's cloud (the join as master client and the
	/// start run from the start in BattleFromTheStartTests): with no master server it never starts; a failed join
	/// leaves the match for the menu; the drop checker tells once when the connection drops; the
	/// statistics service counts the match's traffic; the match's end sends the lock button's clicks.
	/// </summary>
	[Collection("Network")]
	public class NetworkMatchTests : System.IDisposable
	{
		private readonly NetworkManager _network;

		public NetworkMatchTests()
		{
			EngineLoop.Reset();
			SceneManager.SceneNames.Clear();
			SceneManager.SceneNames.AddRange(new[] { "Initialization", "Menu", "Battle" });
			SceneManager.ScenePopulator = name => { };
			Tests.Core.GameApp.Running();
			_network = new GameObject("NetworkManager").AddComponent<NetworkManager>();
			_network.masterServers = new[] { "127.0.0.1:5055" };
			_network.platform = "test";
			_network.Init();
			SceneManager.LoadScene("Battle");
			EngineLoop.RunFrame();
		}

		public void Dispose()
		{
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
			SceneManager.ScenePopulator = null;
			SceneManager.SceneNames.Clear();
		}

		private static DMMatch StartMatch(string matchId)
		{
			var root = new GameObject("Match");
			// The root stays inactive until MatchId is set.
			root.SetActive(false);
			var match = root.AddComponent<DMMatch>();
			match.MatchId = matchId;
			root.SetActive(true);
			return match;
		}

		[Fact]
		public void WithNoMasterServerTheMatchNeverStarts()
		{
			// With an empty server list the match is still unconnected and NotStarted after 30
			// frames.
			_network.masterServers = new string[0];
			var match = StartMatch("match-2");
			EngineLoop.RunFrames(30);

			Assert.False(match.isConnected);
			Assert.Equal(MatchState.NotStarted, match.matchState);
		}

		[Fact]
		public void AFailedJoinLeavesTheMatchForTheMenu()
		{
			_network.masterServers = new[] { "127.0.0.1:5055" };
			_network.Disconnect(null);
			var match = StartMatch("match-3");
			// Another join is under way when the match starts: the match's own join fails at once.
			_network.JoinOrCreateRoom("127.0.0.1", "other", -1, true, null, null, -1, result => { });
			EngineLoop.RunFrames(30);

			Assert.False(match.isConnected);
			// The failed join records leave_from_connection and moves the game to the Menu scene.
			Assert.Equal(LeaveMatchReason.leave_from_connection, match.LeaveReason);
			Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void TheStatisticServiceCountsTheMatchsTrafficEachSecond()
		{
			var statistics = new GameObject("statistics").AddComponent<Game.Core.NetworkSatistic.BattleNetworkStatisticGatheringService>();
			var updates = 0;
			statistics.OnStatisticUpdatedEvent += () => updates++;
			StartMatch("match-5");
			EngineLoop.RunFrames(3 * 30);

			var statistic = statistics.Statistic;
			// 90 frames is three seconds at 30 frames a second, so updates once a second give
			// about 3; the range 2 to 4 allows one either way.
			Assert.InRange(updates, 2, 4);
			Assert.True(statistic.Ping > 0);
			Assert.True(statistic.OutgoingPacketsCount > 0 && statistic.IncomingPacketsCount > 0);
			// More bytes than packets went out, so each outgoing packet averaged more than one
			// byte.
			Assert.True(statistic.OutgoingTraffic > (ulong)statistic.OutgoingPacketsCount);
			// The highest per-second incoming traffic is never below the current per-second value.
			Assert.True(statistic.MaxIncomingTrafficPerSecong >= statistic.IncomingTrafficPerSecong);
			Assert.True(statistic.MaxIncomingTrafficPerSecong > 0);
		}

		[Fact]
		public void TheMatchsEndSendsTheLockButtonsClicks()
		{
			var match = StartMatch("match-6");
			EngineLoop.RunFrames(30);
			new GameObject("usage").AddComponent<SendLockTargetButtonUsage>();
			EngineLoop.RunFrame();
			object sent = null;
			// The current handler is kept so that other operations still reach it, and it is
			// restored in the finally block.
			var cloud = ExitGames.Client.Photon.PhotonCloud.OperationHandler;
			ExitGames.Client.Photon.PhotonCloud.OperationHandler = (peer, code, parameters) =>
			{
				// Operations with code 106 are intercepted: the value under
				// LockTargetButtonUsageCountParameter is kept and no reply is given. Every other
				// code goes to the saved handler, or gets null if there was none.
				if (code == 106)
				{
					sent = parameters[SendLockTargetButtonUsage.LockTargetButtonUsageCountParameter];
					return null;
				}
				return cloud != null ? cloud(peer, code, parameters) : null;
			};
			// The static click counter is set to 3, the value the sent parameter must carry.
			LockTargetUI.countClickButtonLock = 3;
			try
			{
				// Leaving the match sends the usage; two frames let it go out before the handler
				// is restored.
				match.LeaveMatch("Menu", -1, LeaveMatchReason.leave_from_connection);
				EngineLoop.RunFrames(2);
			}
			finally
			{
				ExitGames.Client.Photon.PhotonCloud.OperationHandler = cloud;
			}

			Assert.Equal(3, sent);
		}

		[Fact]
		public void TheDropCheckerTellsOnceWhenTheMatchsConnectionDrops()
		{
			var match = StartMatch("match-4");
			EngineLoop.RunFrames(30);
			Assert.True(match.isConnected);
			var checker = new PhotonConnectionDropChecker(PhotonNetwork.networkingPeer);
			int drops = 0;
			checker.OnConnectionDropDetected += () => drops++;

			// Three seconds on a live connection report no drop; after Disconnect, three more
			// seconds must report exactly one drop, not one per check.
			checker.StartDropDetection();
			EngineLoop.RunFrames(3 * 30);
			Assert.Equal(0, drops);
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(3 * 30);
			checker.StopDropDetection();

			Assert.Equal(1, drops);
		}
	}
}
