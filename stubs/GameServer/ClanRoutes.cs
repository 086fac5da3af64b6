// Stands in for the game server's clan and league handlers: the player's one clan, its roster, properties and chat, and the season's reward.
using System;
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Api.V1.Notifications;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Message;
using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;
using ClanPrice = BattleMechs.Client.Api.V1.Clans.Price;

namespace GameServer
{
	/// <summary>
	/// The clan the player founds: its rules and prices, its roster, its properties at their price
	/// (taken from the player's money) and its chat; and two other clans, to be found by name and
	/// asked to join.
	/// </summary>
	internal sealed partial class Routes
	{
		private readonly GetClanSettingsResponse _clanSettings = new GetClanSettingsResponse
		{
			MaxClanParticipantsCount = 30,
			MinSearchStringLength = 3,
			CreateClanPrice = new ClanPrice { Soft = 1000 },
			ChangeNamePrice = new ClanPrice { Hard = 100 },
			ChangeCountryPrice = new ClanPrice { Hard = 50 },
			Validation = new ClanValidationSettings
			{
				Name = new ClanPropertyValidationSettings { MaxLength = 20 },
				Abbreviation = new ClanPropertyValidationSettings { MaxLength = 4 }
			}
		};

		private readonly List<Clan> _otherClans = new List<Clan>
		{
			new Clan { Id = 101, Name = "Iron Wolves", Abbreviation = "IW", Score = 12000, ParticipantsCount = 12, Capacity = 30 },
			new Clan { Id = 102, Name = "Steel Rain", Abbreviation = "SR", Score = 4000, ParticipantsCount = 30, Capacity = 30 }
		};

		/// <summary>
		/// The other pilots the server knows: they join the clan the player founds.
		/// </summary>
		private readonly List<ApiPlayer> _pilots = new List<ApiPlayer>
		{
			new ApiPlayer { Id = "pilot-2", Name = "Hawk", Level = 7, League = new PlayerLeague(), PlayerOnlineState = PlayerOnlineState.Hangar },
			new ApiPlayer { Id = "pilot-3", Name = "Vega", Level = 9, League = new PlayerLeague() }
		};

		private readonly List<long> _joinRequests = new List<long>();
		private readonly List<TextMessage> _clanChat = new List<TextMessage>();
		private ClanWithParticipants _clan;
		private long _clanIds = 1000;

		private void AddClanRoutes()
		{
			_handlers[Routing.Clans.Settings] = (p, read) => _clanSettings;
			_handlers["v1/clan/my-clan"] = (p, read) => new GetClanDetailsResponse { Clan = _clan };
			_handlers[ClanResource.CreateClanRoute] = (p, read) => CreateClan((CreateClanCommand)read(typeof(CreateClanCommand)));
			_handlers[Routing.Clans.ValidateClanProperties] = (p, read) => new IsUniqueNameResponse
			{
				IsUnique = _clan == null || ((IsUniqueNameRequest)read(typeof(IsUniqueNameRequest))).Name != _clan.Name
			};
			_handlers[Routing.Clans.ChangeProperties] = (p, read) => ChangeClan((ChangeClanPropertiesCommand)read(typeof(ChangeClanPropertiesCommand)));
			_handlers[Routing.Clans.AssignRole] = (p, read) => AssignRole((AssignRoleToClanParticipantCommand)read(typeof(AssignRoleToClanParticipantCommand)));
			_handlers[ClanResource.RemoveParticipantRoute] = (p, read) => RemoveParticipant((RemoveParticipantFromClanCommand)read(typeof(RemoveParticipantFromClanCommand)));
			_handlers[Routing.Clans.Lookup] = (p, read) => FindClans((GetClansByNameQuery)read(typeof(GetClansByNameQuery)));
			_handlers["v1/clan/create-join-request"] = (p, read) => AskToJoin((CreateJoinToClanRequestCommand)read(typeof(CreateJoinToClanRequestCommand)));
			_handlers["v1/player/requests"] = (p, read) => new GetPlayerRequestsToClanResponse
			{
				Requests = _joinRequests.ConvertAll(id => new PlayerRequestToClan { Clan = _otherClans.Find(c => c.Id == id), Status = ClanMembershipStatus.UnderConsideration })
			};
			_handlers["v1/player/invites"] = (p, read) => new GetPlayerInvitesToClanResponse { Invites = new List<PlayerInviteToClan>() };
			_handlers[Routing.PublishChatMessage] = (p, read) => Publish((PublishChatMessageCommand)read(typeof(PublishChatMessageCommand)));
			_handlers[ClanResource.ClanChatMessagesRoute] = (p, read) => ChatHistory((GetClanChatMessagesQuery)read(typeof(GetClanChatMessagesQuery)));
#pragma warning disable 618
			_handlers[Routing.Leagues.GetEndSeasonTransaction] = (p, read) => new EndSeasonTransaction();
#pragma warning restore 618
		}

		private static ErrorMessage Refused(ResponseError code, string why)
		{
			return new ErrorMessage(code) { error = why };
		}

		/// <summary>
		/// A clan with a name, led by the player, who pays its price; one clan at a time. Two pilots
		/// join it at once, so that its roster has members to promote and remove.
		/// </summary>
		private object CreateClan(CreateClanCommand command)
		{
			if (command == null || string.IsNullOrEmpty(command.ClanName) || command.ClanName.Trim().Length == 0)
				return Refused(ResponseError.WRONG_ARGUMENT, "A clan needs a name");
			if (_clan != null)
				return Refused(ResponseError.WRONG_ARGUMENT, "The player already has a clan");
			if (!Pay(_clanSettings.CreateClanPrice))
				return Refused(ResponseError.NOT_ENOUGH_MONEY, "Not enough money");
			_clan = new ClanWithParticipants
			{
				Id = ++_clanIds,
				Name = command.ClanName.Trim(),
				Abbreviation = command.ClanAbbreviation,
				Slogan = command.ClanSlogan,
				CountryFlag = command.CountryFlag,
				LeaguePosition = ClanLeague(0),
				Participants = new List<ClanParticipant>
				{
					new ClanParticipant { Player = new ApiPlayer { Id = Data.Player.id, Name = Data.Player.name, Level = Data.Player.level, League = new PlayerLeague(), PlayerOnlineState = PlayerOnlineState.Hangar }, RoleId = "clan.owner" },
					new ClanParticipant { Player = _pilots[0], RoleId = "clan.member" },
					new ClanParticipant { Player = _pilots[1], RoleId = "clan.member" }
				}
			};
			_clanChat.Clear();
			return null;
		}

		/// <summary>
		/// A new name or abbreviation costs the rename price, a new country the country price.
		/// </summary>
		private object ChangeClan(ChangeClanPropertiesCommand command)
		{
			if (_clan == null)
				return Refused(ResponseError.NOT_FOUND, "The player has no clan");
			bool renamed = (command.NewName != null && command.NewName.IsSpecified) || (command.NewAbbreviation != null && command.NewAbbreviation.IsSpecified);
			ClanPrice price = renamed ? _clanSettings.ChangeNamePrice : command.CountryFlag != null ? _clanSettings.ChangeCountryPrice : null;
			if (price != null && !Pay(price))
				return Refused(ResponseError.NOT_ENOUGH_MONEY, "Not enough money");
			if (command.NewName != null && command.NewName.IsSpecified)
				_clan.Name = command.NewName.Value;
			if (command.NewAbbreviation != null && command.NewAbbreviation.IsSpecified)
				_clan.Abbreviation = command.NewAbbreviation.Value;
			if (command.NewCandidateMinimalRating != null && command.NewCandidateMinimalRating.IsSpecified)
				_clan.CandidateMinimalRating = command.NewCandidateMinimalRating.Value;
			if (command.CountryFlag != null)
				_clan.CountryFlag = command.CountryFlag;
			if (command.NewSlogan != null && command.NewSlogan.IsSpecified)
				_clan.Slogan = command.NewSlogan.Value;
			return null;
		}

		private object AssignRole(AssignRoleToClanParticipantCommand command)
		{
			ClanParticipant participant = Participant(command.ParticipantId);
			if (participant == null)
				return Refused(ResponseError.NOT_FOUND, "No member " + command.ParticipantId);
			participant.RoleId = command.RoleId;
			return null;
		}

		private object RemoveParticipant(RemoveParticipantFromClanCommand command)
		{
			ClanParticipant participant = Participant(command.ParticipantId);
			if (participant == null)
				return Refused(ResponseError.NOT_FOUND, "No member " + command.ParticipantId);
			_clan.Participants.Remove(participant);
			return null;
		}

		private object Publish(PublishChatMessageCommand command)
		{
			if (_clan == null)
				return Refused(ResponseError.NOT_FOUND, "The player has no clan");
			var message = new TextMessage { Id = "m" + (_clanChat.Count + 1), Text = command.Text };
			_clanChat.Add(message);
			return message;
		}

		/// <summary>
		/// The clan's messages after FromId (all without one), at most MaxMessagesCount.
		/// </summary>
		private object ChatHistory(GetClanChatMessagesQuery query)
		{
			if (_clan == null)
				return Refused(ResponseError.NOT_FOUND, "The player has no clan");
			int start = query != null && query.FromId != null ? _clanChat.FindIndex(m => m.Id == query.FromId) + 1 : 0;
			int count = Math.Min(_clanChat.Count - start, query != null && query.MaxMessagesCount.HasValue ? query.MaxMessagesCount.Value : int.MaxValue);
			var envelops = new List<ChannelMessageEnvelop>();
			foreach (TextMessage message in _clanChat.GetRange(start, Math.Max(count, 0)))
			{
				using (var stream = new MemoryStream())
				{
					new ProtoSerializer().Serialize(stream, message);
					envelops.Add(new ChannelMessageEnvelop { Data = stream.ToArray() });
				}
			}
			return envelops;
		}

		/// <summary>
		/// The other clans whose name holds the text (any case), in the query's window.
		/// </summary>
		private object FindClans(GetClansByNameQuery query)
		{
			List<Clan> found = _otherClans.FindAll(c => query.Name != null && c.Name.IndexOf(query.Name, StringComparison.OrdinalIgnoreCase) >= 0);
			int start = query.Window != null ? Math.Min(query.Window.Start, found.Count) : 0;
			int end = query.Window != null ? Math.Min(query.Window.End, found.Count - 1) : found.Count - 1;
			return new GetClansByNameResponse { Clans = found.GetRange(start, Math.Max(end - start + 1, 0)) };
		}

		/// <summary>
		/// A request to join one of the other clans; a full clan, a clan asked before or a player
		/// in a clan is refused.
		/// </summary>
		private object AskToJoin(CreateJoinToClanRequestCommand command)
		{
			Clan clan = _otherClans.Find(c => c.Id == command.ClanId);
			if (clan == null)
				return Refused(ResponseError.NOT_FOUND, "No clan " + command.ClanId);
			if (_clan != null)
				return Refused(ResponseError.Player_is_already_clan_member, "The player has a clan");
			if (clan.Capacity.HasValue && clan.ParticipantsCount >= clan.Capacity.Value)
				return Refused(ResponseError.No_free_space_in_clan, "The clan is full");
			if (_joinRequests.Contains(clan.Id))
				return Refused(ResponseError.Player_already_has_send_clan_request, "Asked before");
			_joinRequests.Add(clan.Id);
			return null;
		}

		private ClanParticipant Participant(string playerId)
		{
			return _clan == null ? null : _clan.Participants.Find(x => x.Player != null && x.Player.Id == playerId);
		}

		/// <summary>
		/// Takes the price from the player's money; false, taking nothing, when he has too little.
		/// </summary>
		private bool Pay(ClanPrice price)
		{
			if (Data.Player.softMoney < price.Soft || Data.Player.hardMoney < price.Hard)
				return false;
			Data.Player.softMoney -= price.Soft;
			Data.Player.hardMoney -= (int)price.Hard;
			return true;
		}
	}
}
