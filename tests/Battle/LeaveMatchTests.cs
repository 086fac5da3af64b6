using Game.Actor;
using Game.Core;
using Game.Match;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// Leaving a battle: the busy message's OK aborts the running match and loads the Menu; a
	/// pause longer than allowed takes the player's actor out of the match.
	/// </summary>
	public class LeaveMatchTests : System.IDisposable
	{
		private readonly TutorialKOHMatch _match;

		public LeaveMatchTests()
		{
			EngineLoop.Reset();
			SceneManager.SceneNames.Clear();
			SceneManager.SceneNames.AddRange(new[] { "Initialization", "Menu", "Battle" });
			SceneManager.ScenePopulator = name => { };
			var app = Tests.Core.GameApp.Running();
			SceneManager.LoadScene("Battle");
			EngineLoop.RunFrame();
			app.EndContext("MatchContext");
			app.BeginContext("MatchContext");
			_match = new GameObject("match").AddComponent<TutorialKOHMatch>();
			_match.captureZones = new CaptureZone[0];
			EngineLoop.RunFrame();
		}

		public void Dispose()
		{
			App.Instance.EndContext("MatchContext");
			SceneManager.ScenePopulator = null;
			SceneManager.SceneNames.Clear();
		}

		[Fact]
		public void TheBusyMessagesOkAbortsTheMatchAndGoesToTheMenu()
		{
			MatchState finished = MatchState.NotStarted;
			_match.MatchFinishedEvent += (state, previous) => finished = state;
			var busy = new GameObject("BusyMessage").AddComponent<BusyMessageView>();
			Assert.False(busy.gameObject.activeSelf);

			busy.Show();
			Assert.Same(busy, MatchContext.BattleViewsNavigator.FrontView);
			busy.OnOkButtonClick();
			EngineLoop.RunFrame();

			Assert.Equal(MatchState.Abort, finished);
			Assert.Equal(LeaveMatchReason.leave_gameplayui, _match.LeaveReason);
			Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void APauseLongerThanAllowedDestroysThePlayersActor()
		{
			var mech = new GameObject("mech");
			PlayerActor.instance = mech.AddComponent<Actor>();
			var downtime = new GameObject("downtime").AddComponent<NetActorDowntimeController>();
			typeof(NetActorDowntimeController).GetField("_maxPauseDuration", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(downtime, 1f);

			downtime.SendMessage("OnApplicationPause", true);
			EngineLoop.RunFrames(10);
			downtime.SendMessage("OnApplicationPause", false);
			EngineLoop.RunFrames(2);
			Assert.NotNull(PlayerActor.instance);

			downtime.SendMessage("OnApplicationPause", true);
			EngineLoop.RunFrames(60);
			downtime.SendMessage("OnApplicationPause", false);
			EngineLoop.RunFrames(2);

			Assert.Null(PlayerActor.instance);
			Assert.True(mech == null);
		}
	}
}
