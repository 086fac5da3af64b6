using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Matchmaking2;
using Game.Mail;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The hangar-based matchmaker against the game server stand-in (joining and leaving the queue
	/// run from the start in BattleFromTheStartTests): a refused join fails back to idle, a join asked while a leave
	/// is in flight waits for it, and an invalidated matchmaking session drops the player.
	/// </summary>
	[Collection("Network")]
	public class MatchmakingTests : IDisposable
	{
		private readonly SignedIn _signedIn = new SignedIn();
		private readonly MatchMakingEventsNotifier _notifier = new MatchMakingEventsNotifier();
		private readonly HangarBasedMatchmaker _matchmaker;

		public MatchmakingTests()
		{
			_matchmaker = new HangarBasedMatchmaker(_notifier, RestApiClient.MatchMakingResource, null);
		}

		public void Dispose()
		{
			_notifier.Dispose();
			_signedIn.Dispose();
		}

		[Fact]
		public void ARefusedJoinFailsBackToIdle()
		{
			bool failed = false;

			_matchmaker.StartMatchmaking((GameMode)99, () => failed = true);
			SignedIn.RunFramesUntil(() => failed);

			Assert.True(failed);
			Assert.Equal(MatchmakerState.Idle, _matchmaker.State);
			Assert.Null(_signedIn.Server.QueuedFor);
		}

		[Fact]
		public void AJoinAskedWhileLeavingWaitsForTheLeave()
		{
			_matchmaker.StartMatchmaking(GameMode.Domination, () => { });
			SignedIn.RunFramesUntil(() => _matchmaker.State == MatchmakerState.Joined);

			_matchmaker.StopMatchmaking();
			_matchmaker.StartMatchmaking(GameMode.TeamDeathmatch, () => { });
			Assert.Equal(MatchmakerState.Idle, _matchmaker.State);
			SignedIn.RunFramesUntil(() => _matchmaker.State == MatchmakerState.Joined);

			Assert.Equal(GameMode.TeamDeathmatch, _signedIn.Server.QueuedFor);
		}

		[Fact]
		public void AnInvalidatedMatchmakingSessionDropsThePlayer()
		{
			_matchmaker.StartMatchmaking(GameMode.FreeForAll, () => { });
			SignedIn.RunFramesUntil(() => _matchmaker.State == MatchmakerState.Joined);

			MailMessenger.AddMessageToInbox(new MMNotificationReceived(NotificationType.MatchMakingSessionInvalidated,
				new BattleMechs.Client.Api.V1.Notifications.MatchMakingSessionInvalidated()));

			Assert.Equal(MatchmakerState.Busy, _matchmaker.State);
		}
	}
}
