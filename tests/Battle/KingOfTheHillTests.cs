/*
 * The constructor registers a short scene list with an empty populator, starts the game app and a
 * NetworkManager on a test platform, and loads Battle; Dispose disconnects Photon and clears that
 * scene setup, so each test starts unconnected. StartMatch configures a capture zone and a
 * KingOfTheHillMatch on an inactive root and waits until the match is InProgress. Enter gives a
 * new mech a collider and an actor on the chosen team and hands the collider to the zone as a
 * trigger entry. The tests then run frames and read both the match's controller for the zone and
 * the zone's own state.
 */
using Game.ActorTools;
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
	/// King of the Hill (KingOfTheHillMatch) in the Photon stand-in's cloud, the player as master:
	/// a zone held by one team is captured and raises that team's score until it wins; a zone both
	/// teams stand in doesn't move; the other team brings a captured zone back to nobody's.
	/// </summary>
	[Collection("Network")]
	public class KingOfTheHillTests : System.IDisposable
	{
		private readonly NetworkManager _network;
		private KingOfTheHillMatch _match;
		private CaptureZone _zone;

		public KingOfTheHillTests()
		{
			EngineLoop.Reset();
			// A scene list and a populator that does nothing let LoadScene("Battle") succeed
			// without real scene content.
			SceneManager.SceneNames.Clear();
			SceneManager.SceneNames.AddRange(new[] { "Initialization", "Menu", "Battle", "Springfield" });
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

		private void StartMatch(string matchId, int targetScores)
		{
			_zone = new GameObject("zone").AddComponent<CaptureZone>();
			var root = new GameObject("Match");
			// The root stays inactive while MatchId, zones and target score are set, so the match
			// only activates once it is fully configured.
			root.SetActive(false);
			_match = root.AddComponent<KingOfTheHillMatch>();
			_match.MatchId = matchId;
			_match.captureZones = new[] { _zone };
			_match.KingOfTheHillTargetScores = targetScores;
			root.SetActive(true);
			// The match must reach InProgress within 30 frames, otherwise the test fails here.
			Assert.True(EngineLoop.RunUntil(() => _match.matchState == MatchState.InProgress, 30));
		}

		private Collider Enter(int teamIndex)
		{
			var mech = new GameObject("mech" + teamIndex);
			var collider = mech.AddComponent<BoxCollider>();
			mech.AddComponent<BaseCombatActor>().SetTeam(TeamManager.GetTeamWithIndex(teamIndex));
			// SendMessage calls the zone's OnTriggerEnter directly with the collider, without
			// running physics.
			_zone.SendMessage("OnTriggerEnter", collider);
			return collider;
		}

		[Fact]
		public void AHeldZoneRaisesItsTeamsScoreUntilItWins()
		{
			StartMatch("koh-1", 3);
			var scores = new int[2];
			// Each score change overwrites that team's slot, so the array holds the latest score
			// of teams 0 and 1.
			_match.KingOfTheHillModel.TeamScoreChangedEvent += (team, score) => scores[team] = score;
			Enter(0);

			// After 4 seconds at 30 frames a second the zone is still being captured: no owner
			// (-1) and no score yet.
			EngineLoop.RunFrames(30 * 4);
			Assert.Equal(0, scores[0]);
			Assert.Equal(-1, _match.kohGame.captureZoneControllers[0].GetTeamOwnerId());

			// Within 6 more seconds team 0 must hold the zone long enough to reach the target of
			// 3, ending the match in Victory.
			Assert.True(EngineLoop.RunUntil(() => _match.matchState != MatchState.InProgress, 30 * 6));
			Assert.Equal(MatchState.Victory, _match.matchState);
			Assert.Equal(3, scores[0]);
			Assert.Equal(0, scores[1]);
			Assert.Equal(CaptureZone.State.Owned, _zone.state);
		}

		[Fact]
		public void AZoneBothTeamsStandInDoesNotMove()
		{
			// A target of 100 keeps the match from ending while the test runs.
			StartMatch("koh-2", 100);
			Enter(0);
			Enter(1);
			EngineLoop.RunFrames(30 * 3);

			var controller = _match.kohGame.captureZoneControllers[0];
			// With both teams inside, capture progress stays at 0 and the zone stays Neutral.
			Assert.Equal(0f, controller.CaptureValue);
			Assert.Equal(ZoneState.Neutral, controller.State);
		}

		[Fact]
		public void TheOtherTeamBringsACapturedZoneBackToNobodys()
		{
			StartMatch("koh-3", 100);
			var friend = Enter(0);
			var controller = _match.kohGame.captureZoneControllers[0];
			Assert.True(EngineLoop.RunUntil(() => controller.IsCaptured, 30 * 6));
			// Team 0's mech leaves, so only team 1 will be standing in the zone.
			_zone.SendMessage("OnTriggerExit", friend);

			Enter(1);
			// Team 1 first drains the capture back to nobody (owner -1, zone Neutral) and then
			// captures it itself, at which point the zone reads Enemy.
			Assert.True(EngineLoop.RunUntil(() => !controller.IsCaptured, 30 * 6));
			Assert.Equal(-1, controller.GetTeamOwnerId());
			Assert.Equal(CaptureZone.State.Neutral, _zone.state);
			Assert.True(EngineLoop.RunUntil(() => controller.GetTeamOwnerId() == 1, 30 * 6));
			Assert.Equal(CaptureZone.State.Enemy, _zone.state);
		}
	}
}
