/*
 * MakeMatch makes a player actor with a box collider as PlayerActor.instance, plus a zone and a
 * team-0 TutorialKOHMatch holding it. It then runs one frame. The tests send the zone
 * OnTriggerEnter and OnTriggerExit messages with the player's collider and run frames.
 */
using Game.Actor;
using Game.Team;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// In the tutorial KOH match (TutorialKOHMatch) a capture zone is captured over time by the
	/// player's actor standing inside it.
	/// </summary>
	public class CaptureZoneTests
	{
		private TutorialKOHMatch _match;
		private CaptureZone _zone;
		private BoxCollider _playerCollider;

		private void MakeMatch()
		{
			EngineLoop.Reset();
			var player = new GameObject("player");
			_playerCollider = player.AddComponent<BoxCollider>();
			PlayerActor.instance = player.AddComponent<Actor>();
			_zone = new GameObject("zone").AddComponent<CaptureZone>();
			_match = new GameObject("match").AddComponent<TutorialKOHMatch>();
			_match.team = TeamManager.GetTeamWithIndex(0);
			_match.captureZones = new[] { _zone };
			// The frame lets the match set up its zone controllers before a test subscribes to its
			// events.
			EngineLoop.RunFrame();
		}

		[Fact]
		public void PlayerInsideTheZoneCapturesItOverTime()
		{
			MakeMatch();
			TutorialKOHMatch.CaptureZoneController captured = null;
			_match.onZoneCaptured += zone => captured = zone;

			_zone.SendMessage("OnTriggerEnter", _playerCollider);
			// No capture after 90 frames, but one within the next 120. Capture therefore takes
			// between 90 and 210 frames.
			EngineLoop.RunFrames(30 * 3);
			Assert.Null(captured);

			Assert.True(EngineLoop.RunUntil(() => captured != null, 30 * 4));
			Assert.Equal(CaptureZone.State.Owned, _zone.state);
			Assert.Equal(0, captured.GetTeamOwnerId());
		}

		[Fact]
		public void LeavingTheZoneStopsTheCapture()
		{
			MakeMatch();
			TutorialKOHMatch.CaptureZoneController controller = null;
			_match.onZoneCapturingValueChanged += zone => controller = zone;
			_zone.SendMessage("OnTriggerEnter", _playerCollider);
			EngineLoop.RunFrames(30 * 2);

			_zone.SendMessage("OnTriggerExit", _playerCollider);
			// The value is read 15 frames after leaving. It must stay fixed for 180 more frames,
			// with no growth and no decay.
			EngineLoop.RunFrames(15);
			var value = controller.captureValue;
			EngineLoop.RunFrames(30 * 6);

			// The 60 frames inside made some progress without completing the capture.
			Assert.True(value > 0f);
			Assert.Equal(value, controller.captureValue);
			Assert.False(controller.isCaptured);
			Assert.Equal(CaptureZone.State.Neutral, _zone.state);
		}
	}
}
