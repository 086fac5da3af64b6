using System;
using System.Diagnostics;
using System.Threading;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Matchmaking2;
using Game.Mail;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The hangar-based matchmaker against the game server stand-in: it joins the server's queue
	/// for a game mode and leaves it, a refused join fails back to idle, a join asked while a leave
	/// is in flight waits for it, and an invalidated matchmaking session drops the player.
	/// </summary>
	[Collection("Network")]
	public class MatchmakingTests : IDisposable
	{
		private readonly GameServer.Server _server = new GameServer.Server(GameServer.Server.DefaultDataFolder);
		private readonly MatchMakingEventsNotifier _notifier = new MatchMakingEventsNotifier();
		private readonly HangarBasedMatchmaker _matchmaker;

		public MatchmakingTests()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			new GameObject("Client").AddComponent<Client>();
			_server.Start(0);
			RestApiClient.API_URL = _server.Url;
			AbstractResource.PlayerId = null;
			AbstractResource.SessionId = null;
			bool signedIn = false;
			Player.Login(() => signedIn = true, fail => { });
			RunFramesUntil(() => signedIn);
			Assert.True(signedIn);
			_matchmaker = new HangarBasedMatchmaker(_notifier, RestApiClient.MatchMakingResource, null);
		}

		public void Dispose()
		{
			_notifier.Dispose();
			_server.Dispose();
			RestApiClient.API_URL = null;
		}

		private static void RunFramesUntil(Func<bool> done)
		{
			var clock = Stopwatch.StartNew();
			while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
			{
				EngineLoop.RunFrame();
				Thread.Sleep(2);
			}
		}

		[Fact]
		public void JoiningQueuesThePlayerOnTheServerAndStoppingLeavesTheQueue()
		{
			var states = new System.Collections.Generic.List<MatchmakerState>();
			_matchmaker.MatchmakerStateChangedEvent += states.Add;

			_matchmaker.StartMatchmaking(GameMode.KingOfTheHill, () => { });
			RunFramesUntil(() => _matchmaker.State == MatchmakerState.Joined);

			Assert.Equal(new[] { MatchmakerState.Joining, MatchmakerState.Joined }, states);
			Assert.Equal(GameMode.KingOfTheHill, _server.QueuedFor);
			Assert.Equal(GameServer.Server.MatchingEstimateMillis, _matchmaker.MillisTillEstimatedMatchingFinish);
			Assert.True(_notifier.NotificationsActive);

			_matchmaker.StopMatchmaking();
			RunFramesUntil(() => _server.QueuedFor == null);

			Assert.Equal(MatchmakerState.Idle, _matchmaker.State);
			Assert.Null(_server.QueuedFor);
			Assert.Null(_matchmaker.MillisTillEstimatedMatchingFinish);
			Assert.False(_notifier.NotificationsActive);
		}

		[Fact]
		public void ARefusedJoinFailsBackToIdle()
		{
			bool failed = false;

			_matchmaker.StartMatchmaking((GameMode)99, () => failed = true);
			RunFramesUntil(() => failed);

			Assert.True(failed);
			Assert.Equal(MatchmakerState.Idle, _matchmaker.State);
			Assert.Null(_server.QueuedFor);
		}

		[Fact]
		public void AJoinAskedWhileLeavingWaitsForTheLeave()
		{
			_matchmaker.StartMatchmaking(GameMode.Domination, () => { });
			RunFramesUntil(() => _matchmaker.State == MatchmakerState.Joined);

			_matchmaker.StopMatchmaking();
			_matchmaker.StartMatchmaking(GameMode.TeamDeathmatch, () => { });
			Assert.Equal(MatchmakerState.Idle, _matchmaker.State);
			RunFramesUntil(() => _matchmaker.State == MatchmakerState.Joined);

			Assert.Equal(GameMode.TeamDeathmatch, _server.QueuedFor);
		}

		[Fact]
		public void AnInvalidatedMatchmakingSessionDropsThePlayer()
		{
			_matchmaker.StartMatchmaking(GameMode.FreeForAll, () => { });
			RunFramesUntil(() => _matchmaker.State == MatchmakerState.Joined);

			MailMessenger.AddMessageToInbox(new MMNotificationReceived(NotificationType.MatchMakingSessionInvalidated,
				new BattleMechs.Client.Api.V1.Notifications.MatchMakingSessionInvalidated()));

			Assert.Equal(MatchmakerState.Busy, _matchmaker.State);
		}
	}
}
