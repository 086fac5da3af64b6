/*
 * Exercises the player's squad manager through SquadHangar, which joins the hangar with the given
 * player XML, creates the squad "sq" and sends push notifications, while its Routes answer the
 * squads-v2 routes. Tests set route answers, push a notification, then run the loop until a
 * condition holds. Routes named in CommandTypes keep the decoded request in Sent, so tests check
 * what the client asked for; Count tells how often a route was hit.
 */
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Squads2;
using Xunit;

namespace Tests.Squads
{
	/// <summary>
	/// The rules under the squad jobs, through the player's squad manager (PlayerContext.SquadManager)
	/// and its squad (SquadV2), the hangar answering as the server: pushes for other squads are
	/// ignored, a kick says why, the leader change is told once, leaving is at once, a squad gone on
	/// the server is left.
	/// </summary>
	[Collection("Network")]
	public class SquadManagerTests : System.IDisposable
	{
		private readonly SquadHangar _hangar;

		public SquadManagerTests()
		{
			// Two mechs: one in a hangar slot (matchmaking level 9), one in storage (12).
			_hangar = new SquadHangar("<level>7</level>"
				+ "<mechs><id>m1</id><hangarSlot>0</hangarSlot><matchmakingLevel>9</matchmakingLevel></mechs>"
				+ "<mechs><id>m2</id><hangarSlot>-1</hangarSlot><matchmakingLevel>12</matchmakingLevel></mechs>");
			// Registering these routes makes the client's requests readable from Routes.Sent in
			// the asserts.
			_hangar.Routes.CommandTypes["squads-v2/create"] = typeof(CreateSquadRequest);
			_hangar.Routes.CommandTypes["squads-v2/invite"] = typeof(InviteSquadMemberRequest);
			_hangar.Routes.CommandTypes["squads-v2/change-leader"] = typeof(ChangeSquadLeaderRequest);
			_hangar.Routes.CommandTypes["squads-v2/leave"] = typeof(LeaveSquadRequest);
			_hangar.Routes.CommandTypes["squads-v2/get"] = typeof(GetSquadRequest);
		}

		public void Dispose()
		{
			_hangar.Dispose();
		}

		[Fact]
		public void SquadChangedPushRefreshesThatSquadOnly()
		{
			_hangar.CreateSquad();
			_hangar.Routes.Answers["squads-v2/get"] = new GetSquadResponse
			{
				State = SquadHangar.State(new Squad.OnlineMember { PlayerId = SquadHangar.Me }, new Squad.OnlineMember { PlayerId = "p2" })
			};

			// A push for another squad: the loop then runs the full limit with a condition that
			// stays false, and the get route must still be untouched.
			_hangar.Push(NotificationType.SquadChanged, new SquadChanged { SquadId = "other" });
			SquadHangar.Run(() => false, 300);
			Assert.Equal(0, _hangar.Routes.Count("squads-v2/get"));

			_hangar.Push(NotificationType.SquadChanged, new SquadChanged { SquadId = "sq" });
			// The get answer holds two online members, so the refreshed squad counts 2 active
			// players.
			SquadHangar.Run(() => _hangar.Manager.Squad.SquadActivePlayersCount == 2);

			Assert.Equal("sq", ((GetSquadRequest)_hangar.Routes.Sent["squads-v2/get"]).SquadId);
			Assert.Equal(2, _hangar.Manager.Squad.SquadActivePlayersCount);
		}

		[Fact]
		public void KickPushTellsThePlayerWhy()
		{
			_hangar.CreateSquad();
			var kicked = false;
			_hangar.Manager.OnReceiveKick += () => kicked = true;

			_hangar.Push(NotificationType.SquadMemberKicked, new KickedFromSquad { SquadId = "sq" });
			SquadHangar.Run(() => kicked);

			Assert.True(kicked);
			Assert.Equal("squad/dialogs_playerkicked", _hangar.Manager.ReasonOfDisband);
		}

		[Fact]
		public void LeaderChangeTellsThePlayerOnceHeIsNoLongerLeader()
		{
			_hangar.CreateSquad();
			var statuses = new System.Collections.Generic.List<bool>();
			// Every leadership change is recorded; the test expects exactly one entry, false.
			_hangar.Manager.OnPlayerLeadershipStatusChanged += statuses.Add;
			_hangar.Routes.Answers["squads-v2/change-leader"] = new BattleMechs.Client.Message.BeanWithInt(0);
			_hangar.Routes.Answers["squads-v2/get"] = new GetSquadResponse
			{
				State = SquadHangar.State(new Squad.OnlineMember { PlayerId = "p2" }, new Squad.OnlineMember { PlayerId = SquadHangar.Me })
			};
			var changed = false;

			((SquadV2)_hangar.Manager.Squad).ChangeLeader("p2", () => changed = true, null);
			// The change-leader request must finish before the pushes, so the refresh reflects the
			// new leader.
			SquadHangar.Run(() => changed);
			_hangar.Push(NotificationType.SquadChanged, new SquadChanged { SquadId = "sq" });
			SquadHangar.Run(() => statuses.Count > 0);
			_hangar.Push(NotificationType.SquadChanged, new SquadChanged { SquadId = "sq" });
			// A second push brings a second refresh; the next wait runs the full limit so a
			// repeated leadership event would still be caught by Assert.Single.
			SquadHangar.Run(() => _hangar.Routes.Count("squads-v2/get") == 2);
			SquadHangar.Run(() => false, 200);

			Assert.Equal("p2", ((ChangeSquadLeaderRequest)_hangar.Routes.Sent["squads-v2/change-leader"]).PlayerId);
			Assert.False(Assert.Single(statuses));
			Assert.False(_hangar.Manager.Squad.IsLeader(SquadHangar.Me));
		}

		[Fact]
		public void LeavingEndsTheSquadBeforeTheServerAnswers()
		{
			_hangar.CreateSquad();
			_hangar.Routes.Answers["squads-v2/leave"] = new BattleMechs.Client.Message.BeanWithInt(0);
			var left = false;

			_hangar.Manager.Leave(() => left = true, null);
			// Checked right after Leave, before any frame runs, so the squad ends locally before
			// the server answers.
			Assert.False(SquadManager.HasActiveSquad);
			SquadHangar.Run(() => left);

			Assert.True(left);
			Assert.Equal("sq", ((LeaveSquadRequest)_hangar.Routes.Sent["squads-v2/leave"]).SquadId);
		}

		[Fact]
		public void SquadGoneOnTheServerIsLeftHere()
		{
			_hangar.CreateSquad();
			// An empty GetSquadResponse with no State means the squad is gone on the server, and
			// the manager is expected to leave it.
			_hangar.Routes.Answers["squads-v2/get"] = new GetSquadResponse();

			_hangar.Push(NotificationType.SquadChanged, new SquadChanged { SquadId = "sq" });
			SquadHangar.Run(() => !SquadManager.HasActiveSquad);

			Assert.False(SquadManager.HasActiveSquad);
		}
	}
}
