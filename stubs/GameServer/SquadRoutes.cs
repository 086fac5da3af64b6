// Stands in for the game server's squad and duel handlers (squads-v2/*, duels/*, the squad's chat), the matchmaking session they need, the player lookups, and the pushes the server sends through the hangar's Photon connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BattleMechs.Client;
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Duels;
using BattleMechs.Client.Api.V1.MatchMaking;
using BattleMechs.Client.Api.V1.Notifications;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Api.V1.Squads2;
using BattleMechs.Client.Message;
using ExitGames.Client.Photon;
using Game.Network;
using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;
using NotificationType = BattleMechs.Client.Api.V1.NotificationType;

namespace GameServer
{
	/// <summary>
	/// The squads: the player's squad (its first slot is the leader), the squads that invite the
	/// player, and the other players the server knows, who take an invitation after a moment.
	/// </summary>
	internal sealed partial class Routes
	{
		/// <summary>
		/// The other players by id, with their names (the last two are the pilots who join the clan
		/// the player founds, ClanRoutes).
		/// </summary>
		public static readonly Dictionary<string, string> OtherPlayers = new Dictionary<string, string>
		{
			{ "p2", "Rook" },
			{ "p3", "Vex" },
			{ "p4", "Mara" },
			{ "pilot-2", "Hawk" },
			{ "pilot-3", "Vega" }
		};

		private const int MaxSquadSize = 4;

		/// <summary>
		/// Raises a notification to the player (set by Server).
		/// </summary>
		internal Action<NotificationType, object> Push;

		/// <summary>
		/// How long an invited player takes to join, in milliseconds.
		/// </summary>
		internal int InviteAcceptMillis = 1000;

		private readonly Dictionary<string, Squad> _squads = new Dictionary<string, Squad>();

		/// <summary>
		/// The matching start (UTC) of each squad waiting in matchmaking, by squad id.
		/// </summary>
		private readonly Dictionary<string, DateTime> _matchingStarts = new Dictionary<string, DateTime>();
		private int _squadIds;
		private int _chatMessageIds;
		private readonly Dictionary<string, Duel> _duels = new Dictionary<string, Duel>();
		private int _duelIds;

		private void AddSquadRoutes()
		{
			_handlers["matchmaking/login"] = (p, read) => new LoginMatchMakingResponse { MatchMakingSessionId = 7 };
			_handlers[Routing.Player.GetPlayerInfo] = (p, read) => Profiles((GetPlayerInfoRequest)read(typeof(GetPlayerInfoRequest)));
			_handlers[Routing.Clans.FindPlayers] = (p, read) => FindPlayers((GetPlayersByNameQuery)read(typeof(GetPlayersByNameQuery)));
			_handlers[Routing.Squads.Create] = (p, read) => CreateSquad();
			_handlers[Routing.Squads.Get] = (p, read) => new GetSquadResponse { State = SquadState(((GetSquadRequest)read(typeof(GetSquadRequest))).SquadId) };
			_handlers[Routing.Squads.Invite] = (p, read) => InviteToSquad((InviteSquadMemberRequest)read(typeof(InviteSquadMemberRequest)));
			_handlers[Routing.Squads.AcceptInvite] = (p, read) => AcceptSquadInvite(((AcceptSquadInviteRequest)read(typeof(AcceptSquadInviteRequest))).SquadId);
			_handlers[Routing.Squads.RejectInvite] = (p, read) => RejectSquadInvite(((RejectSquadInviteRequest)read(typeof(RejectSquadInviteRequest))).SquadId);
			_handlers[Routing.Squads.ChangeLeader] = (p, read) => ChangeSquadLeader((ChangeSquadLeaderRequest)read(typeof(ChangeSquadLeaderRequest)));
			_handlers[Routing.Squads.Leave] = (p, read) => LeaveSquad(((LeaveSquadRequest)read(typeof(LeaveSquadRequest))).SquadId);
			_handlers[Routing.Squads.JoinMatchMaking] = (p, read) => JoinSquadMatchmaking(((JoinSquadMatchmakingRequest)read(typeof(JoinSquadMatchmakingRequest))).SquadId);
			_handlers[Routing.Squads.LeaveMatchMaking] = (p, read) => LeaveSquadMatchmaking(((LeaveSquadMatchmakingRequest)read(typeof(LeaveSquadMatchmakingRequest))).SquadId);
			// Chat texts to the player's squad or duel; the clan's go on to the clan's chat.
			_handlers[Routing.PublishChatMessage] = (p, read) => PublishChat((PublishChatMessageCommand)read(typeof(PublishChatMessageCommand)));
			_handlers["duels/create"] = (p, read) => CreateDuel();
			_handlers["duels/get"] = (p, read) => new GetDuelResponse { State = DuelOfPlayer(((GetDuelRequest)read(typeof(GetDuelRequest))).DuelId) };
			_handlers["duels/invite-opponent"] = (p, read) => InviteToDuel((InviteDuelOpponentRequest)read(typeof(InviteDuelOpponentRequest)));
			_handlers["duels/invite-mate"] = (p, read) => InviteToDuel((InviteDuelMateRequest)read(typeof(InviteDuelMateRequest)));
			_handlers["duels/set-preferences"] = (p, read) => SetDuelPreferences((SetDuelPreferencesRequest)read(typeof(SetDuelPreferencesRequest)));
			_handlers["duels/change-team-leader"] = (p, read) => ChangeDuelTeamLeader((ChangeDuelTeamLeaderRequest)read(typeof(ChangeDuelTeamLeaderRequest)));
			_handlers["duels/rejoin-after-battle"] = (p, read) => DuelOfPlayer(((RejoinDuelAfterBattleRequest)read(typeof(RejoinDuelAfterBattleRequest))).DuelId) != null
				? null : Refused(ResponseError.NOT_FOUND, "Not in the duel");
			_handlers["duels/set-team-ready"] = (p, read) => SetDuelTeamReady(((SetDuelTeamReadyRequest)read(typeof(SetDuelTeamReadyRequest))).DuelId);
			_handlers["duels/leave"] = (p, read) => LeaveDuel(((LeaveDuelRequest)read(typeof(LeaveDuelRequest))).DuelId);
			_handlers[Routing.Squads.RejoinAfterBattle] = (p, read) => RejoinSquadAfterBattle(((RejoinSquadAfterBattleRequest)read(typeof(RejoinSquadAfterBattleRequest))).SquadId);
		}

		/// <summary>
		/// The squad the player is in (online), or null.
		/// </summary>
		public string PlayersSquadId
		{
			get
			{
				foreach (var squad in _squads)
					if (squad.Value.Slots.Exists(s => s is Squad.OnlineMember && s.PlayerId == Data.Player.id))
						return squad.Key;
				return null;
			}
		}

		public Squad SquadById(string squadId)
		{
			Squad squad;
			return squadId != null && _squads.TryGetValue(squadId, out squad) ? squad : null;
		}

		/// <summary>
		/// Another player's squad invites the player: the invitation is pushed (SquadInviteReceived)
		/// with the version and store of the inviter's client and the time it runs out.
		/// </summary>
		public string InvitePlayer(string fromPlayerId, string clientVersion, string store, DateTime actualTo)
		{
			string squadId = "squad-" + ++_squadIds;
			_squads[squadId] = new Squad { Slots = new List<Squad.Slot> { new Squad.OnlineMember { PlayerId = fromPlayerId }, new Squad.PendingInvite { PlayerId = Data.Player.id } } };
			if (Push != null)
				Push(NotificationType.SquadInviteReceived, new SquadInviteReceived
				{
					SquadId = squadId,
					InviteId = "invite-" + squadId,
					ResponsibleId = fromPlayerId,
					ActualTo = actualTo,
					ClientVersion = clientVersion,
					Store = store
				});
			return squadId;
		}

		private GetPlayersResponse Profiles(GetPlayerInfoRequest request)
		{
			var profiles = new List<PlayerProfile>();
			foreach (var id in request != null && request.PlayerIds != null ? request.PlayerIds : new List<string>())
			{
				string name;
				if (id == Data.Player.id)
					profiles.Add(new PlayerProfile { Player = new ApiPlayer { Id = id, Name = Data.Player.name, Level = Data.Player.level } });
				else if (OtherPlayers.TryGetValue(id, out name))
					profiles.Add(new PlayerProfile { Player = new ApiPlayer { Id = id, Name = name, Level = 5 } });
			}
			return new GetPlayersResponse { Players = profiles };
		}

		/// <summary>
		/// The other players whose name (their battle tag here) is the one asked, ignoring case, a
		/// page of them; none found is refused as not found.
		/// </summary>
		private object FindPlayers(GetPlayersByNameQuery query)
		{
			var found = new List<string>();
			foreach (var player in OtherPlayers)
				if (query != null && string.Equals(player.Value, query.Name, StringComparison.OrdinalIgnoreCase))
					found.Add(player.Key);
			if (found.Count == 0)
				return Refused(ResponseError.NOT_FOUND, "No player " + (query != null ? query.Name : null));
			var page = found.GetRange(Math.Min(query.Offset, found.Count), Math.Max(0, Math.Min(query.Limit > 0 ? query.Limit : found.Count, found.Count - query.Offset)));
			return Profiles(new GetPlayerInfoRequest { PlayerIds = page });
		}

		/// <summary>
		/// The squad, as a member or an invitee of it sees it; null for anyone else.
		/// </summary>
		private Squad SquadOfPlayer(string squadId)
		{
			Squad squad = SquadById(squadId);
			return squad != null && squad.Slots.Exists(s => s.PlayerId == Data.Player.id) ? squad : null;
		}

		/// <summary>
		/// A new squad led by the player, who leaves the one he was in.
		/// </summary>
		private object CreateSquad()
		{
			LeaveSquad(PlayersSquadId);
			string squadId = "squad-" + ++_squadIds;
			_squads[squadId] = new Squad { Slots = new List<Squad.Slot> { new Squad.OnlineMember { PlayerId = Data.Player.id } } };
			return new CreateSquadResponse { SquadId = squadId, State = _squads[squadId] };
		}

		/// <summary>
		/// Only the leader invites, a known player not yet in the squad, while a slot is free; the
		/// invited player joins a moment later.
		/// </summary>
		private object InviteToSquad(InviteSquadMemberRequest request)
		{
			Squad squad = SquadOfPlayer(request.SquadId);
			if (squad == null)
				return Refused(ResponseError.SQUAD_NOT_EXISTS, "No squad " + request.SquadId);
			if (squad.Slots[0].PlayerId != Data.Player.id)
				return Refused(ResponseError.PLAYER_IS_NOT_SQUAD_LEADER, "Only the leader invites");
			if (request.PlayerId == null || !OtherPlayers.ContainsKey(request.PlayerId))
				return Refused(ResponseError.NOT_FOUND, "No player " + request.PlayerId);
			if (squad.Slots.Exists(s => s.PlayerId == request.PlayerId && !(s is Squad.RejectedInvite || s is Squad.ExpiredInvite)))
				return Refused(ResponseError.DUPLICATE_ENTRY, "Already invited");
			squad.Slots.RemoveAll(s => s.PlayerId == request.PlayerId);
			if (squad.Slots.Count >= MaxSquadSize)
				return Refused(ResponseError.SQUAD_HAS_NOT_FREE_SLOTS, "The squad is full");
			var invite = new Squad.PendingInvite { PlayerId = request.PlayerId };
			squad.Slots.Add(invite);
			string squadId = request.SquadId;
			Task.Delay(InviteAcceptMillis).ContinueWith(t =>
			{
				lock (this)
				{
					int index = squad.Slots.IndexOf(invite);
					if (index < 0)
						return;
					squad.Slots[index] = new Squad.OnlineMember { PlayerId = invite.PlayerId };
				}
				SquadChanged(squadId);
			});
			return null;
		}

		private object AcceptSquadInvite(string squadId)
		{
			Squad squad = SquadById(squadId);
			int index = squad != null ? squad.Slots.FindIndex(s => s is Squad.PendingInvite && s.PlayerId == Data.Player.id) : -1;
			if (index < 0)
				return Refused(ResponseError.PLAYER_HAS_NOT_INVITE_TO_SQUAD, "No invitation to " + squadId);
			LeaveSquad(PlayersSquadId);
			squad.Slots[index] = new Squad.OnlineMember { PlayerId = Data.Player.id };
			return new JoinSquadResponse { State = squad };
		}

		private object RejectSquadInvite(string squadId)
		{
			Squad squad = SquadById(squadId);
			int index = squad != null ? squad.Slots.FindIndex(s => s is Squad.PendingInvite && s.PlayerId == Data.Player.id) : -1;
			if (index < 0)
				return Refused(ResponseError.PLAYER_HAS_NOT_INVITE_TO_SQUAD, "No invitation to " + squadId);
			squad.Slots[index] = new Squad.RejectedInvite { PlayerId = Data.Player.id };
			return null;
		}

		/// <summary>
		/// The leader hands the lead to another online member: that member's slot goes first.
		/// </summary>
		private object ChangeSquadLeader(ChangeSquadLeaderRequest request)
		{
			Squad squad = SquadOfPlayer(request.SquadId);
			if (squad == null)
				return Refused(ResponseError.SQUAD_NOT_EXISTS, "No squad " + request.SquadId);
			if (squad.Slots[0].PlayerId != Data.Player.id)
				return Refused(ResponseError.PLAYER_IS_NOT_SQUAD_LEADER, "Only the leader hands the lead on");
			Squad.Slot member = squad.Slots.Find(s => s is Squad.OnlineMember && s.PlayerId == request.PlayerId);
			if (member == null)
				return Refused(ResponseError.PLAYER_IS_NOT_SQUAD_MEMBER, "No member " + request.PlayerId);
			squad.Slots.Remove(member);
			squad.Slots.Insert(0, member);
			SquadChanged(request.SquadId);
			return null;
		}

		/// <summary>
		/// The player's slot goes (a leader with members hands the lead on first); a squad with no
		/// member left goes too.
		/// </summary>
		private object LeaveSquad(string squadId)
		{
			Squad squad = SquadOfPlayer(squadId);
			if (squad == null)
				return null;
			if (squad.Slots[0].PlayerId == Data.Player.id && squad.Slots.Exists(s => s.PlayerId != Data.Player.id && (s is Squad.OnlineMember || s is Squad.OfflineMember)))
				return Refused(ResponseError.SQUAD_CANNOT_LEAVE_FROM_LEADER, "The leader hands the lead on first");
			squad.Slots.RemoveAll(s => s.PlayerId == Data.Player.id);
			if (!squad.Slots.Exists(s => s is Squad.OnlineMember || s is Squad.OfflineMember))
				_squads.Remove(squadId);
			return null;
		}

		/// <summary>
		/// A text to the player's squad or duel is published with an id of its own; one to a squad
		/// or duel the player isn't in is refused. Clan texts go to the clan's chat.
		/// </summary>
		private object PublishChat(PublishChatMessageCommand command)
		{
			var duelChannel = command != null ? command.Channel as DuelChannel : null;
			if (duelChannel != null)
			{
				if (DuelOfPlayer(duelChannel.DuelId) == null)
					return Refused(ResponseError.NOT_FOUND, "Not in the duel " + duelChannel.DuelId);
				return string.IsNullOrEmpty(command.Text) ? Refused(ResponseError.WRONG_ARGUMENT, "No text")
					: (object)new TextMessage { Id = duelChannel.DuelId + "-m" + ++_chatMessageIds, Text = command.Text };
			}
			var squadChannel = command != null ? command.Channel as SquadChannel : null;
			if (squadChannel == null)
				return Publish(command);
			Squad squad = SquadById(squadChannel.SquadId);
			if (squad == null || !squad.Slots.Exists(s => s is Squad.OnlineMember && s.PlayerId == Data.Player.id))
				return Refused(ResponseError.PLAYER_IS_NOT_SQUAD_MEMBER, "Not in the squad " + squadChannel.SquadId);
			if (string.IsNullOrEmpty(command.Text))
				return Refused(ResponseError.WRONG_ARGUMENT, "No text");
			return new TextMessage { Id = squadChannel.SquadId + "-m" + ++_chatMessageIds, Text = command.Text };
		}

		/// <summary>
		/// A duel made by the player: his team leads it (he is its duel master), the other team
		/// waits for an opponent; King of the Hill on any of its maps.
		/// </summary>
		private object CreateDuel()
		{
			string duelId = "duel-" + ++_duelIds;
			_duels[duelId] = new Duel
			{
				DuelPreferences = new DuelPreferences(),
				LocationConfig = new Duel.DuelLocationConfig
				{
					GameModeLocations = new List<Duel.DuelGameModeLocations>
					{
						new Duel.DuelGameModeLocations { GameMode = BattleMechs.Client.Api.V1.Matchmaking2.GameMode.KingOfTheHill, Location = new List<string> { "Springfield" } }
					}
				},
				Team1 = new DuelTeam { Slots = new List<DuelTeam.Slot> { new DuelTeam.OnlineMember { PlayerId = Data.Player.id } } },
				Team2 = new DuelTeam { Slots = new List<DuelTeam.Slot>() }
			};
			return new CreateDuelResponse { DuelId = duelId, State = _duels[duelId] };
		}

		/// <summary>
		/// The duel, as a member of it sees it; null for anyone else.
		/// </summary>
		private Duel DuelOfPlayer(string duelId)
		{
			Duel duel;
			return duelId != null && _duels.TryGetValue(duelId, out duel) && DuelTeamOf(duel, Data.Player.id) != null ? duel : null;
		}

		private static DuelTeam DuelTeamOf(Duel duel, string playerId)
		{
			if (duel.Team1.Slots.Exists(s => s.PlayerId == playerId))
				return duel.Team1;
			return duel.Team2.Slots.Exists(s => s.PlayerId == playerId) ? duel.Team2 : null;
		}

		/// <summary>
		/// A known player, in neither team, is invited: as the other team's leader (an opponent,
		/// while that team is empty) or into the player's team (a mate); he takes it a moment later.
		/// </summary>
		private object InviteToDuel(object request)
		{
			var opponent = request as InviteDuelOpponentRequest;
			var mate = request as InviteDuelMateRequest;
			string duelId = opponent != null ? opponent.DuelId : mate.DuelId;
			string playerId = opponent != null ? opponent.PlayerId : mate.PlayerId;
			Duel duel = DuelOfPlayer(duelId);
			if (duel == null)
				return Refused(ResponseError.NOT_FOUND, "No duel " + duelId);
			if (playerId == null || !OtherPlayers.ContainsKey(playerId))
				return Refused(ResponseError.NOT_FOUND, "No player " + playerId);
			if (DuelTeamOf(duel, playerId) != null)
				return Refused(ResponseError.DUPLICATE_ENTRY, "Already in the duel");
			DuelTeam team = opponent != null ? duel.Team2 : DuelTeamOf(duel, Data.Player.id);
			if (opponent != null && team.Slots.Count > 0)
				return Refused(ResponseError.WRONG_STATE, "The duel has its opponent");
			var invite = new DuelTeam.PendingInvite { PlayerId = playerId };
			team.Slots.Add(invite);
			Task.Delay(InviteAcceptMillis).ContinueWith(t =>
			{
				lock (this)
				{
					int index = team.Slots.IndexOf(invite);
					if (index < 0)
						return;
					team.Slots[index] = new DuelTeam.OnlineMember { PlayerId = playerId };
				}
				if (Push != null)
					Push(NotificationType.DuelChanged, new DuelChanged { DuelId = duelId });
			});
			return null;
		}

		/// <summary>
		/// Only the duel master (the first team's leader) sets the map and mode, one the duel allows.
		/// </summary>
		private object SetDuelPreferences(SetDuelPreferencesRequest request)
		{
			Duel duel = DuelOfPlayer(request.DuelId);
			if (duel == null)
				return Refused(ResponseError.NOT_FOUND, "No duel " + request.DuelId);
			if (duel.Team1.Slots[0].PlayerId != Data.Player.id)
				return Refused(ResponseError.FORBIDDEN, "Only the duel master sets the preferences");
			DuelPreferences wanted = request.DuelPreferences ?? new DuelPreferences();
			if (wanted.GameMode != null && !duel.LocationConfig.GameModeLocations.Exists(m => m.GameMode == wanted.GameMode
				&& (wanted.Location == null || m.Location.Contains(wanted.Location))))
				return Refused(ResponseError.WRONG_ARGUMENT, "No such map and mode");
			duel.DuelPreferences = wanted;
			return null;
		}

		/// <summary>
		/// A team's leader hands its lead to an online member of it: that member's place goes first.
		/// </summary>
		private object ChangeDuelTeamLeader(ChangeDuelTeamLeaderRequest request)
		{
			Duel duel = DuelOfPlayer(request.DuelId);
			if (duel == null)
				return Refused(ResponseError.NOT_FOUND, "No duel " + request.DuelId);
			DuelTeam team = DuelTeamOf(duel, Data.Player.id);
			if (team.Slots[0].PlayerId != Data.Player.id)
				return Refused(ResponseError.FORBIDDEN, "Only the team's leader hands the lead on");
			DuelTeam.Slot member = team.Slots.Find(s => s is DuelTeam.OnlineMember && s.PlayerId == request.PlayerId);
			if (member == null)
				return Refused(ResponseError.NOT_FOUND, "No member " + request.PlayerId);
			team.Slots.Remove(member);
			team.Slots.Insert(0, member);
			return null;
		}

		/// <summary>
		/// The player's team waits for the battle; not while a mate is only invited.
		/// </summary>
		private object SetDuelTeamReady(string duelId)
		{
			Duel duel = DuelOfPlayer(duelId);
			if (duel == null)
				return Refused(ResponseError.NOT_FOUND, "No duel " + duelId);
			DuelTeam team = DuelTeamOf(duel, Data.Player.id);
			if (team.Slots.Exists(s => s is DuelTeam.PendingInvite))
				return Refused(ResponseError.MATCH_MAKING_2_DUEL_ALL_MEMBERS_NOT_READY, "A mate is only invited");
			team.Ready = true;
			return null;
		}

		private object LeaveDuel(string duelId)
		{
			Duel duel = DuelOfPlayer(duelId);
			if (duel != null)
				DuelTeamOf(duel, Data.Player.id).Slots.RemoveAll(s => s.PlayerId == Data.Player.id);
			return null;
		}

		/// <summary>
		/// The squad as a member sees it, with the time since its matching start while it waits
		/// in matchmaking.
		/// </summary>
		private Squad SquadState(string squadId)
		{
			Squad squad = SquadOfPlayer(squadId);
			DateTime start;
			if (squad != null && _matchingStarts.TryGetValue(squadId, out start))
				squad.MillisSinceMatchingStart = (long)(DateTime.UtcNow - start).TotalMilliseconds;
			return squad;
		}

		/// <summary>
		/// The leader's squad waits in matchmaking from now (pushed); once the estimate passes, a
		/// squad still waiting since this start gets its room (pushed, InGame set).
		/// </summary>
		private object JoinSquadMatchmaking(string squadId)
		{
			object refusal = RefusedToSquadMember(squadId, "Only the leader starts the battle");
			if (refusal != null)
				return refusal;
			Squad squad = _squads[squadId];
			DateTime start = DateTime.UtcNow;
			_matchingStarts[squadId] = start;
			squad.MillisSinceMatchingStart = 0;
			Task.Delay(TimeSpan.FromMilliseconds(Server.MatchingEstimateMillis)).ContinueWith(t =>
			{
				lock (this)
				{
					DateTime waiting;
					if (!_matchingStarts.TryGetValue(squadId, out waiting) || waiting != start)
						return;
					_matchingStarts.Remove(squadId);
					squad.MillisSinceMatchingStart = null;
					squad.InGame = NewRoom();
				}
				SquadChanged(squadId);
			});
			SquadChanged(squadId);
			return null;
		}

		/// <summary>
		/// The leader takes the squad out of matchmaking (pushed).
		/// </summary>
		private object LeaveSquadMatchmaking(string squadId)
		{
			object refusal = RefusedToSquadMember(squadId, "Only the leader stops the search");
			if (refusal != null)
				return refusal;
			_matchingStarts.Remove(squadId);
			_squads[squadId].MillisSinceMatchingStart = null;
			SquadChanged(squadId);
			return null;
		}

		/// <summary>
		/// The refusal of a squad request that only the leader makes: an unknown squad, or one
		/// the player only belongs to; null for the leader.
		/// </summary>
		private object RefusedToSquadMember(string squadId, string onlyTheLeader)
		{
			Squad squad = SquadOfPlayer(squadId);
			if (squad == null)
				return Refused(ResponseError.SQUAD_NOT_EXISTS, "No squad " + squadId);
			return squad.Slots[0].PlayerId != Data.Player.id ? Refused(ResponseError.PLAYER_IS_NOT_SQUAD_LEADER, onlyTheLeader) : null;
		}

		/// <summary>
		/// The player is back from the squad's battle: the squad is no longer in game.
		/// </summary>
		private object RejoinSquadAfterBattle(string squadId)
		{
			Squad squad = SquadOfPlayer(squadId);
			if (squad == null)
				return Refused(ResponseError.PLAYER_IS_NOT_SQUAD_MEMBER, "Not in the squad");
			squad.InGame = null;
			return null;
		}

		private void SquadChanged(string squadId)
		{
			if (Push != null)
				Push(NotificationType.SquadChanged, new BattleMechs.Client.Api.V1.Squads2.SquadChanged { SquadId = squadId });
		}
	}

	public sealed partial class Server
	{
		/// <summary>
		/// Pushes a notification to the player through the hangar's Photon connection, as
		/// PhotonEventsDispatcher reads it (the type in the sender's place, the protobuf body);
		/// nothing before the hangar has connected.
		/// </summary>
		public void Push(NotificationType type, object notification)
		{
			PhotonPeer peer = _hangarPeer;
			if (peer == null || _listener == null)
				return;
			var data = new EventData { Code = OperationCode.PUSH_NOTIFICATION };
			using (var stream = new MemoryStream())
			{
				_serializer.Serialize(stream, notification);
				data[NetworkingPeer.DataKey] = stream.ToArray();
			}
			data[NetworkingPeer.ActorNrKey] = (int)type;
			PhotonCloud.SendEvent(peer, data);
		}

		/// <summary>
		/// Another player's squad invites the player (pushed), from a client of that version and
		/// store, until the given time (UTC); its id.
		/// </summary>
		public string InviteToSquad(string fromPlayerId, string clientVersion, string store, DateTime actualTo)
		{
			lock (_routes)
				return _routes.InvitePlayer(fromPlayerId, clientVersion, store, actualTo);
		}

		/// <summary>
		/// The player's slot in the squad (a member, an invite ...), or null.
		/// </summary>
		public Squad.Slot SquadSlot(string squadId, string playerId)
		{
			lock (_routes)
			{
				Squad squad = _routes.SquadById(squadId);
				return squad != null ? squad.Slots.Find(s => s.PlayerId == playerId) : null;
			}
		}

		/// <summary>
		/// The squad the player is in, as the server holds it, or null.
		/// </summary>
		public Squad PlayersSquad
		{
			get
			{
				lock (_routes)
					return _routes.SquadById(_routes.PlayersSquadId);
			}
		}
	}
}
