using System;
using System.Collections.Generic;
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Notifications;
using BattleMechs.Client.Api.V1.Players;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// Clan calls: like the player's clan invites, they go through HangarClient with full paths.
	/// </summary>
	public class ClanResource : AbstractResource
	{
		public ClanResource() : base("clan")
		{
		}

		/// <summary>
		/// Routes that Routing lacks: the clan chat's history, a member's removal, a clan's founding.
		/// </summary>
		public const string ClanChatMessagesRoute = "v1/clan/get_chat_messages";
		public const string RemoveParticipantRoute = "v1/clan/remove-participant";
		public const string CreateClanRoute = "v1/clan/create";

		/// <summary>
		/// Routes of the clan screen that Routing lacks: the clan's requests and invites, leaving
		/// and disbanding.
		/// </summary>
		public const string ClanRequestsRoute = "v1/clan/requests";
		public const string ClanInvitesRoute = "v1/clan/invites";
		public const string LeaveClanRoute = "v1/clan/leave";
		public const string RemoveClanRoute = "v1/clan/remove";

		/// <summary>
		/// Server-wide clan rules (level gates, sizes, prices, name limits).
		/// </summary>
		public Holder GetSettings(Action<GetClanSettingsResponse> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(Routing.Clans.Settings, null, onSuccess, onError);
		}

		/// <summary>
		/// The player's own clan with its participants; a null clan means the player is in none.
		/// </summary>
		public Holder GetMyClanDetails(Action<GetClanDetailsResponse> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request("v1/clan/my-clan", null, onSuccess, onError);
		}

		/// <summary>
		/// The player's requests to join clans, in the window from start to end (both inclusive).
		/// </summary>
		public Holder GetMyRequestsToClan(int start, int end, Action<GetPlayerRequestsToClanResponse> onSuccess, ErrorCallback onError)
		{
			var query = new GetPlayerRequestsToClanQuery {Window = new Window(start, end)};
			return ApplicationContext.HangarClient.Request("v1/player/requests", query, onSuccess, onError);
		}

		/// <param name="source">Where in the game the player asked to join.</param>
		public Holder CreateJoinToClanRequest(long clanId, string source, Action onSuccess, ErrorCallback onError)
		{
			var command = new CreateJoinToClanRequestCommand {ClanId = clanId, Source = source};
			return ApplicationContext.HangarClient.Request("v1/clan/create-join-request", command, onSuccess, onError);
		}

		public Holder CancelJoinToClanRequest(long clanId, string source, Action onSuccess, ErrorCallback onError)
		{
			var command = new CancelJoinToClanRequestCommand {ClanId = clanId, Source = source};
			return ApplicationContext.HangarClient.Request("v1/clan/cancel-join-request", command, onSuccess, onError);
		}

		/// <summary>
		/// A page of the players found by name or battle tag: count players from page * count.
		/// </summary>
		public Holder SearchPlayers(int page, int count, string name, Action<GetPlayersResponse> onSuccess, ErrorCallback onError)
		{
			var query = new GetPlayersByNameQuery {Name = name, Offset = page * count, Limit = count};
			return ApplicationContext.HangarClient.Request(Routing.Clans.FindPlayers, query, onSuccess, onError);
		}

		/// <summary>
		/// Posts a text to a chat channel; the server answers with the message as it was published.
		/// </summary>
		public Holder PublishMessage(Channel channel, string text, Action<TextMessage> onSuccess, ErrorCallback onError)
		{
			var command = new PublishChatMessageCommand {Channel = channel, Text = text};
			return ApplicationContext.HangarClient.Request(Routing.PublishChatMessage, command, onSuccess, onError);
		}

		/// <summary>
		/// At most maxCount messages of a clan's channel, starting after the message lastMsgId (from the
		/// newest when it is null).
		/// </summary>
		public Holder GetMessages(Channel channel, int maxCount, string lastMsgId, Action<IEnumerable<ChannelMessageEnvelop>> onSuccess, ErrorCallback onError)
		{
			return GetClanChatMessages(((ClanChannel)channel).ClanId, maxCount, lastMsgId, onSuccess, onError);
		}

		/// <summary>
		/// The chat of the player's clan: at most limit messages after lastMessageId; each envelope holds
		/// one TextMessage. The server answers for the clan the player is in, which is clanId.
		/// </summary>
		public Holder GetClanChatMessages(long clanId, int limit, string lastMessageId, Action<IEnumerable<ChannelMessageEnvelop>> onSuccess, ErrorCallback onError)
		{
			var query = new GetClanChatMessagesQuery {FromId = lastMessageId, MaxMessagesCount = limit};
			return ApplicationContext.HangarClient.Request<List<ChannelMessageEnvelop>>(ClanChatMessagesRoute, query, onSuccess, onError);
		}

		/// <summary>
		/// Changes the clan's properties named in the command; the server charges the player for a paid change.
		/// </summary>
		public Holder ChangeProperties(ChangeClanPropertiesCommand command, Action onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(Routing.Clans.ChangeProperties, command, onSuccess, onError);
		}

		public Holder AssignRole(string participantId, string roleId, Action onSuccess, ErrorCallback onError)
		{
			var command = new AssignRoleToClanParticipantCommand {ParticipantId = participantId, RoleId = roleId};
			return ApplicationContext.HangarClient.Request(Routing.Clans.AssignRole, command, onSuccess, onError);
		}

		/// <summary>
		/// Removes a member from the player's clan.
		/// </summary>
		public Holder RemoveParticipant(string participantId, Action onSuccess, ErrorCallback onError)
		{
			var command = new RemoveParticipantFromClanCommand {ParticipantId = participantId};
			return ApplicationContext.HangarClient.Request(RemoveParticipantRoute, command, onSuccess, onError);
		}

		/// <summary>
		/// The players' requests to join the player's clan, in the window from start to end (both inclusive).
		/// </summary>
		public Holder GetClanRequests(int start, int end, Action<GetClanRequestsOfMembershipResponse> onSuccess, ErrorCallback onError)
		{
			var query = new GetClanRequestsOfMembershipQuery {Window = new Window(start, end)};
			return ApplicationContext.HangarClient.Request(ClanRequestsRoute, query, onSuccess, onError);
		}

		/// <summary>
		/// The player's clan's invites to players, in the window from start to end (both inclusive).
		/// </summary>
		public Holder GetClanInvites(int start, int end, Action<GetClanInvitesOfMembershipResponse> onSuccess, ErrorCallback onError)
		{
			var query = new GetClanInvitesOfMembershipQuery {Window = new Window(start, end)};
			return ApplicationContext.HangarClient.Request(ClanInvitesRoute, query, onSuccess, onError);
		}

		public Holder LeaveClan(Action onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(LeaveClanRoute, null, onSuccess, onError);
		}

		public Holder RemoveClan(Action onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(RemoveClanRoute, null, onSuccess, onError);
		}

		/// <summary>
		/// The clan's state in the running festival: its funds and the activities on offer.
		/// </summary>
		public Holder GetFestivalInfo(Action<BattleMechs.Client.Api.V1.Festival.FestivalInfo> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(Routing.Clans.Festival.GetInfo, new BattleMechs.Client.Api.V1.Festival.GetFestivalInfoQuery(), onSuccess, onError);
		}

		/// <summary>
		/// Founds a clan led by the player; the server charges him its creation price.
		/// </summary>
		public Holder CreateClan(CreateClanCommand command, Action onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(CreateClanRoute, command, onSuccess, onError);
		}

		/// <summary>
		/// Whether no other clan holds the name (or abbreviation).
		/// </summary>
		public Holder IsUniqueName(string name, Action<IsUniqueNameResponse> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(Routing.Clans.ValidateClanProperties, new IsUniqueNameRequest {Name = name}, onSuccess, onError);
		}

		/// <summary>
		/// The clans whose name holds the text, from start to end (both inclusive) of the matches; a
		/// null country is any.
		/// </summary>
		public Holder GetClansByName(int start, int end, string name, string countryFlag, Action<GetClansByNameResponse> onSuccess, ErrorCallback onError)
		{
			var query = new GetClansByNameQuery {Window = new Window(start, end), Name = name, CountryFlag = countryFlag};
			return ApplicationContext.HangarClient.Request(Routing.Clans.Lookup, query, onSuccess, onError);
		}

		/// <summary>
		/// The clan league's top, of a country and a league (empty: any).
		/// </summary>
		public Holder GetLeagueTop(string countryFlag, string league, Action<GetClanLeagueTopResponse> onSuccess, ErrorCallback onError)
		{
			var query = new GetClanLeagueTopQuery {CountryFlag = countryFlag, League = league};
			return ApplicationContext.HangarClient.Request(Routing.Clans.GetLeagueTop, query, onSuccess, onError);
		}
	}
}
