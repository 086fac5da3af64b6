/*
 * Runs ClanController and ClanInfo against HangarRoutes, which returns canned answers per route,
 * and listens on MailMessenger for the LocalClanMailMessage the clan screens get. The constructor
 * answers the clan settings route and calls FetchSettings so the hangar client connects before any
 * test sends clan requests. Each test subscribes just before its call and unsubscribes after
 * waiting, so only its own mail lands in _mail. Dispose hands back the operation handler and
 * disconnects through HangarRoutes.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Mail;
using BattleMechs.Client.Api.V1;
using UnityEngine;
using Xunit;
using V1NotificationType = BattleMechs.Client.Api.V1.NotificationType;

namespace Tests.Social
{
	/// <summary>
	/// The player's clan requests and invites go to the hangar (PhotonCloud.OperationHandler
	/// answers as it): a join request is cancelled from ClanInfo, and the clan controller gathers
	/// the player's requests and invites into one list.
	/// </summary>
	[Collection("Network")]
	public class ClanMembershipTests : System.IDisposable, IMailSubscriber<LocalClanMailMessage>
	{
		/// <summary>
		/// As a field initializer it runs before the constructor body, so the operation handler is
		/// installed before FetchSettings sends anything.
		/// </summary>
		private readonly HangarRoutes _hangar = new HangarRoutes();
		private readonly List<LocalClanMailMessage> _mail = new List<LocalClanMailMessage>();

		public ClanMembershipTests()
		{
			// The clan screens open once the hangar is joined: the settings request joins it.
			_hangar.Answers[Routing.Clans.Settings] = new GetClanSettingsResponse { MaxClanParticipantsCount = 30 };
			new ClanController().FetchSettings();
			// Waits, up to the given limit, until the hangar client reports Connected; every
			// request in the tests goes over this connection.
			EngineLoop.RunUntil(() => ApplicationContext.HangarClient.Connected, 200);
		}

		public void Dispose()
		{
			_hangar.Dispose();
		}

		public void MailReceived(LocalClanMailMessage message)
		{
			_mail.Add(message);
		}

		private static Clan Clan(long id, string name)
		{
			// The abbreviation is the first two letters, so a name shorter than two characters
			// makes Substring throw.
			return new Clan { Id = id, Name = name, Abbreviation = name.Substring(0, 2) };
		}

		[Fact]
		public void CancelledJoinRequestTellsTheClanScreens()
		{
			// Naming the route in CommandTypes makes HangarRoutes decode the sent command into
			// Sent, which the asserts below read.
			_hangar.CommandTypes["v1/clan/cancel-join-request"] = typeof(CancelJoinToClanRequestCommand);
			_hangar.Answers["v1/clan/cancel-join-request"] = new BeanWithInt(0);
			MailMessenger.Subscribe(this);

			new ClanInfo(Clan(12, "Iron")).CancelJoinRequest("ClanList");
			// Waits for the mail rather than the server answer, because the mail is what the
			// screens act on.
			EngineLoop.RunUntil(() => _mail.Count > 0, 200);
			MailMessenger.Unsubscribe(this);

			var command = (CancelJoinToClanRequestCommand)_hangar.Sent["v1/clan/cancel-join-request"];
			Assert.Equal(12, command.ClanId);
			Assert.Equal("ClanList", command.Source);
			// Assert.Single both requires exactly one mail and returns it for the type check.
			Assert.Equal(V1NotificationType.ToClanSendRequestCanceled, Assert.Single(_mail).NotificationType);
		}

		[Fact]
		public void AcceptedInviteLoadsTheNewClanAndTellsTheClanScreens()
		{
			_hangar.Answers["v1/player/accept-invite"] = new AcceptInviteToClanResponse();
			// The my-clan route is answered as well, because the test waits for the controller to
			// load the new clan after the invite is accepted.
			_hangar.Answers["v1/clan/my-clan"] = new GetClanDetailsResponse
			{
				Clan = new ClanWithParticipants
				{
					Id = 12,
					Name = "Iron",
					Participants = new List<ClanParticipant>
					{
						new ClanParticipant { Player = new BattleMechs.Client.Api.V1.Players.Player { Id = "boss" }, RoleId = "clan.owner" }
					}
				}
			};
			var controller = new ClanController();
			// Begin is called before accepting, since the test expects this controller to pick up
			// the acceptance and become a clan member.
			controller.Begin();
			MailMessenger.Subscribe(this);

			new ClanInfo(Clan(12, "Iron")).AcceptInviteToClan("Inbox");
			// Both conditions are needed: the mail can arrive before the clan details are loaded.
			EngineLoop.RunUntil(() => _mail.Count > 0 && controller.IsClanMember, 200);
			MailMessenger.Unsubscribe(this);
			controller.End();

			Assert.Equal(12, controller.MyClanInstance.Id);
			Assert.Equal(V1NotificationType.ClanInvitationAccepted, Assert.Single(_mail).NotificationType);
		}

		[Fact]
		public void RequestsAndInvitesComeAsOneListOnceBothAnswered()
		{
			_hangar.Answers["v1/player/requests"] = new GetPlayerRequestsToClanResponse
			{
				Requests = new List<PlayerRequestToClan> { new PlayerRequestToClan { Clan = Clan(1, "Iron"), Status = ClanMembershipStatus.Rejected } }
			};
			_hangar.Answers["v1/player/invites"] = new GetPlayerInvitesToClanResponse
			{
				Invites = new List<PlayerInviteToClan> { new PlayerInviteToClan { Clan = Clan(2, "Steel") } }
			};
			var controller = new ClanController();
			bool done = false;

			// The callback is expected only after both the requests and the invites routes have
			// answered.
			controller.UpdateMyInvitesAndRequestsUnified(() => done = true);
			EngineLoop.RunUntil(() => done, 200);

			// Requests come before invites: index 0 is the rejected request to clan 1, index 1 the
			// invite from clan 2.
			Assert.Equal(2, controller.MyInvitesAndRequests.Count);
			ClanInviteRequestUnified request = controller.MyInvitesAndRequests[0];
			ClanInviteRequestUnified invite = controller.MyInvitesAndRequests[1];
			Assert.Equal(InviteRequestType.Request, request.Type);
			Assert.Equal(ClanMembershipStatus.Rejected, request.Status);
			Assert.Equal("Iron", request.ClanTarget.Name);
			Assert.Equal(InviteRequestType.Invite, invite.Type);
			Assert.Equal(2, invite.ClanTarget.Id);
		}

		[Fact]
		public void FailedInvitesKeepTheListAndCallTheirErrorCallback()
		{
			_hangar.Answers["v1/player/requests"] = new GetPlayerRequestsToClanResponse { Requests = new List<PlayerRequestToClan>() };
			// An ErrorMessage answer makes HangarRoutes reply with return code 500, so the invites
			// call fails with NOT_FOUND while requests succeed.
			_hangar.Answers["v1/player/invites"] = new ErrorMessage(ResponseError.NOT_FOUND);
			var controller = new ClanController();
			bool succeeded = false;
			// UNKNOWN serves as the "not yet called" mark; the wait below ends once the invites
			// error callback stores any other code.
			ResponseError invitesError = ResponseError.UNKNOWN;

			// The second argument, null, is left unset; the third is the invites error callback.
			controller.UpdateMyInvitesAndRequestsUnified(() => succeeded = true, null, (status, code, message) => invitesError = code);
			EngineLoop.RunUntil(() => invitesError != ResponseError.UNKNOWN, 200);

			Assert.Equal(ResponseError.NOT_FOUND, invitesError);
			Assert.False(succeeded);
			// A failure in one of the two calls leaves the list empty and skips the success
			// callback.
			Assert.Empty(controller.MyInvitesAndRequests);
		}
	}
}
