using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Message;
using ExitGames.Client.Photon;
using Game.Core;
using Game.Mail;
using BattleMechs.Client.Api.V1;
using Game.Network;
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
		private readonly ProtoSerializer _serializer = new ProtoSerializer();
		private readonly Dictionary<string, object> _answers = new Dictionary<string, object>();
		private readonly Dictionary<string, object> _sent = new Dictionary<string, object>();
		private readonly Dictionary<string, System.Type> _commandTypes = new Dictionary<string, System.Type>();
		private readonly List<LocalClanMailMessage> _mail = new List<LocalClanMailMessage>();

		public ClanMembershipTests()
		{
			SocialHangar.Start();
			PhotonCloud.OperationHandler = (peer, code, parameters) => Hangar(code, parameters);
			// The clan screens open once the hangar is joined: the settings request joins it.
			_answers[Routing.Clans.Settings] = new GetClanSettingsResponse { MaxClanParticipantsCount = 30 };
			new ClanController().FetchSettings();
			EngineLoop.RunUntil(() => ApplicationContext.HangarClient.Connected, 200);
		}

		public void Dispose()
		{
			PhotonCloud.OperationHandler = null;
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
		}

		public void MailReceived(LocalClanMailMessage message)
		{
			_mail.Add(message);
		}

		/// <summary>
		/// Answers each route with its answer from _answers (a string answer is an error code), and
		/// keeps the command sent.
		/// </summary>
		private OperationResponse Hangar(byte code, Dictionary<byte, object> parameters)
		{
			if (code != OperationCode.REQUEST)
				return null;
			var route = (string)parameters[ParameterCode.REQUEST_ID];
			System.Type commandType;
			if (parameters.ContainsKey(ParameterCode.DATA) && _commandTypes.TryGetValue(route, out commandType))
				_sent[route] = Deserialize((byte[])parameters[ParameterCode.DATA], commandType);
			object answer;
			if (!_answers.TryGetValue(route, out answer))
				return null;
			var error = answer as ErrorMessage;
			var response = new OperationResponse { OperationCode = code, ReturnCode = error != null ? (short)500 : ErrorCode.OK };
			response[ParameterCode.REQUEST_ID] = route;
			response[ParameterCode.REQUEST_NUMBER] = parameters[ParameterCode.REQUEST_NUMBER];
			response[ParameterCode.DATA] = Serialize(answer);
			return response;
		}

		private byte[] Serialize(object message)
		{
			using (var stream = new MemoryStream())
			{
				_serializer.Serialize(stream, message);
				return stream.ToArray();
			}
		}

		private object Deserialize(byte[] data, System.Type type)
		{
			using (var stream = new MemoryStream(data))
				return _serializer.Deserialize(stream, null, type);
		}

		private static Clan Clan(long id, string name)
		{
			return new Clan { Id = id, Name = name, Abbreviation = name.Substring(0, 2) };
		}

		[Fact]
		public void CancelledJoinRequestTellsTheClanScreens()
		{
			_commandTypes["v1/clan/cancel-join-request"] = typeof(CancelJoinToClanRequestCommand);
			_answers["v1/clan/cancel-join-request"] = new BeanWithInt(0);
			MailMessenger.Subscribe(this);

			new ClanInfo(Clan(12, "Iron")).CancelJoinRequest("ClanList");
			EngineLoop.RunUntil(() => _mail.Count > 0, 200);
			MailMessenger.Unsubscribe(this);

			var command = (CancelJoinToClanRequestCommand)_sent["v1/clan/cancel-join-request"];
			Assert.Equal(12, command.ClanId);
			Assert.Equal("ClanList", command.Source);
			Assert.Equal(V1NotificationType.ToClanSendRequestCanceled, Assert.Single(_mail).NotificationType);
		}

		[Fact]
		public void AcceptedInviteLoadsTheNewClanAndTellsTheClanScreens()
		{
			_answers["v1/player/accept-invite"] = new AcceptInviteToClanResponse();
			_answers["v1/clan/my-clan"] = new GetClanDetailsResponse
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
			controller.Begin();
			MailMessenger.Subscribe(this);

			new ClanInfo(Clan(12, "Iron")).AcceptInviteToClan("Inbox");
			EngineLoop.RunUntil(() => _mail.Count > 0 && controller.IsClanMember, 200);
			MailMessenger.Unsubscribe(this);
			controller.End();

			Assert.Equal(12, controller.MyClanInstance.Id);
			Assert.Equal(V1NotificationType.ClanInvitationAccepted, Assert.Single(_mail).NotificationType);
		}

		[Fact]
		public void RequestsAndInvitesComeAsOneListOnceBothAnswered()
		{
			_answers["v1/player/requests"] = new GetPlayerRequestsToClanResponse
			{
				Requests = new List<PlayerRequestToClan> { new PlayerRequestToClan { Clan = Clan(1, "Iron"), Status = ClanMembershipStatus.Rejected } }
			};
			_answers["v1/player/invites"] = new GetPlayerInvitesToClanResponse
			{
				Invites = new List<PlayerInviteToClan> { new PlayerInviteToClan { Clan = Clan(2, "Steel") } }
			};
			var controller = new ClanController();
			bool done = false;

			controller.UpdateMyInvitesAndRequestsUnified(() => done = true);
			EngineLoop.RunUntil(() => done, 200);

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
			_answers["v1/player/requests"] = new GetPlayerRequestsToClanResponse { Requests = new List<PlayerRequestToClan>() };
			_answers["v1/player/invites"] = new ErrorMessage(ResponseError.NOT_FOUND);
			var controller = new ClanController();
			bool succeeded = false;
			ResponseError invitesError = ResponseError.UNKNOWN;

			controller.UpdateMyInvitesAndRequestsUnified(() => succeeded = true, null, (status, code, message) => invitesError = code);
			EngineLoop.RunUntil(() => invitesError != ResponseError.UNKNOWN, 200);

			Assert.Equal(ResponseError.NOT_FOUND, invitesError);
			Assert.False(succeeded);
			Assert.Empty(controller.MyInvitesAndRequests);
		}
	}
}
