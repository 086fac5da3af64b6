/*
 * Keeps the local squad roster for a Photon-based matchmaking flow and drives squad invites, kicks
 * and the matchmaking start. Init either founds a new squad or rejoins the server stored for an
 * existing one. The new-squad path makes the local player leader under a new GUID and asks the
 * master server manager for a server, retrying on failure. ConnectToServer connects the matchmaker
 * and starts a watcher for a stalled peer. Photon callbacks update the roster from the playerId,
 * squadId and squadLeader custom properties, and refreshSquadList reports each change. The leader
 * sends Kick and StartMatchmake as matchmaker remote procedures. StopSquadCreation undoes Init's
 * subscriptions and clears the roster.
 */
using Game.Core;
using Game.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using PhotonPeer = ExitGames.Client.Photon.PhotonPeer;

[Obsolete]
public class SquadSetupController : MonoBehaviour, ISquadManager
{
	/// <summary>
	/// Raised only when an invited player's timeout expires in inviteTimeout.
	/// </summary>
	public event Action onFriendsWasLoaded;
	/// <summary>
	/// Raised by refreshSquadList, right after onInvitedPlayersCountChanged, whenever the roster
	/// changes.
	/// </summary>
	public event Action onSquadPlayersListChanged;
	/// <summary>
	/// Raised by leave, which kicks, connection failures, a missing server and exhausted retries
	/// all go through.
	/// </summary>
	public event Action onLeave;
	public event Action onInvitedPlayersCountChanged;
	/// <summary>
	/// Raised when a roster player that carries the squadLeader property disconnects.
	/// </summary>
	public event Action OnLeaderLeftTheSquad;


	/// <summary>
	/// Counts one-second checks with no change; more than 10 shows the loading splash and more than
	/// 15 reports a timeout.
	/// </summary>
	private const int MaxNoChangeRoundtripTime = 10;
	private const int ManualTimeoutTime = 5;
	private const float RoundTripCheckingFrequency = 1.0f;

	/// <summary>
	/// These names are registered with the matchmaker in subscribeToEvents and sent by
	/// callRpcProcedure.
	/// </summary>
	private const string KickRpcCommand = "Kick";
	private const string MatchmackingRpcCommand = "StartMatchmake";

	/// <summary>
	/// Once set, disconnects no longer refresh the list, and property changes are ignored.
	/// </summary>
	private bool _matchmakingStarted;
	private IServerMatchmaker _matchmaker;
	/// <summary>
	/// Keyed by the playerId property; holds the leader, invited players who have not joined yet,
	/// and joined members.
	/// </summary>
	private Dictionary<string, SquadPlayer> _squadPlayers = new Dictionary<string, SquadPlayer>();

	public int InvitedPlayersCount
	{
		// Counts every roster entry, including the leader and joined members, not only pending
		// invites.
		get { return _squadPlayers.Count(); }
	}

	public Dictionary<string, SquadPlayer> SquadPlayers
	{
		// Returns the live dictionary, so callers see and can change the roster itself.
		get { return _squadPlayers; }
	}

	// LOGIC

	public void Init()
	{
		// StopSquadCreation returns early while this is unset, so it does nothing unless Init has
		// run.
		_matchmaker = MatchMakingController.Matchmaker;
		
		subscribeToEvents();

		// The retry coroutine runs on the REST client's MonoBehaviour, so it is stopped there
		// explicitly and the back-off is reset.
		_waitToRetrySearchBestServer.Reset();
		_retrySearchBestServerCount = 0;
		if (retrySearchBestServerCoroutine != null)
		{
			BattleMechs.Client.RestApiClient.MonoBehaviour.StopCoroutine(retrySearchBestServerCoroutine);
		}
		retrySearchBestServerCoroutine = null;

		// No squad id means this client founds a new squad; otherwise it rejoins the server stored
		// in squadServerIndex.
		if (string.IsNullOrEmpty(Player.squadId))
		{
			Player.isSquadLeader = true;
			Player.squadId = Guid.NewGuid().ToString();
			addNewPlayerToSquadDictionary(Player.id, new SquadPlayer(Player.id, Player.name, SquadPlayerState.Leader));

			// The holder lets StopSquadCreation release the pending lookup; success calls
			// ConnectToServer and failure schedules a retry.
			_searchBestServerHolder = ApplicationContext.MasterServerManager.GetMasterServer(ConnectToServer,
                SearchForBestServerFailed);
		}
		else
		{
			var serverInfo = ApplicationContext.MasterServerManager.GetServerAddressByID(Player.squadServerIndex);
			// An unknown server index shows an error popup whose action leaves; the roster refresh
			// and _renderedSquadId are skipped.
			if (serverInfo == null)
			{
				GameUI.ErrorPopup.Create(Localization.GetText("error/hangar_loading"), leave);
				return;
			}
			ConnectToServer(serverInfo.address, serverInfo.port);
		}

		refreshSquadList();
		// StopSquadCreation clears the player's squad data only while the player's squad id still
		// equals this one.
		_renderedSquadId = Player.squadId;
	}

	private void ConnectToServer(string address, int port)
	{
		MatchMakingController.Matchmaker.Connect(address, port);
            
		PhotonPeer peer = null;

		// Watches the server matchmaker's own peer in matchmaker mode and the hangar client's peer
		// otherwise; a null peer makes the watcher exit at once.
		if (MatchMakingController.Instance.CurrentType == MatchMakingController.MatchmakingMethod.Matchmaker)
		{
			var b = MatchMakingController.Matchmaker as ServerBasedMatchmaker;
			if (b != null) peer = b.Peer;
		}
		else
		{
			peer = ApplicationContext.HangarClient.Peer;
		}
		_roundTripStateChecker = StartCoroutine(checkRoundTripState(peer));
	}

	private Coroutine _roundTripStateChecker;
	private string _renderedSquadId;
	private Coroutine retrySearchBestServerCoroutine;
	private int _retrySearchBestServerCount;
	/// <summary>
	/// The count is incremented before the check, so five failures are retried and the sixth wait
	/// ends in the error popup.
	/// </summary>
	private int _maxRetrySearchBestServerCount = 5;
	/// <summary>
	/// Supplies each wait before a retry through NextTimeout; Init resets it.
	/// </summary>
	private Game.Repeater _waitToRetrySearchBestServer = new Game.Repeater();
	private Game.Core.Holder _searchBestServerHolder;

	private void SearchForBestServerFailed()
	{
		// Only one retry is pending at a time; the retry clears this field before its own lookup,
		// so a later failure can schedule another.
		if (retrySearchBestServerCoroutine == null)
		{
			retrySearchBestServerCoroutine = BattleMechs.Client.RestApiClient.MonoBehaviour.StartCoroutine(RetrySearchForBestServer());
		}
	}

	private IEnumerator RetrySearchForBestServer()
	{
		yield return new WaitForSeconds(_waitToRetrySearchBestServer.NextTimeout());

		_retrySearchBestServerCount++;
		if (_retrySearchBestServerCount > _maxRetrySearchBestServerCount)
		{
			// Marks the master server data dirty before giving up.
			ApplicationContext.MasterServerManager.SetDirty();
			GameUI.ErrorPopup.Create(Localization.GetText("error/hangar_loading"), leave);
		}
		else
		{
			retrySearchBestServerCoroutine = null;
			_searchBestServerHolder = ApplicationContext.MasterServerManager.GetMasterServer(ConnectToServer,
				SearchForBestServerFailed);
		}
	}

	public void StopSquadCreation()
	{
		if (_matchmaker == null) return;

		Game.Core.Holder.SafeRelease(ref _searchBestServerHolder);

		unsubscribeFromEvents();

		_matchmaker.Cancel();

		_matchmakingStarted = false;
		Player.isSquadLeader = false;

		// Skipped if the squad id changed since Init. The squad id is kept while the matchmaker is
		// going to a match, but the server index is reset either way.
		if (_renderedSquadId.Equals(Player.squadId))
		{
			if (_matchmaker.State != MatchmakerState.GoingToMatch)
			{
				Player.squadId = null;
			}
			Player.squadServerIndex = -1;
		}

		_squadPlayers.Clear();

		// Ends the round-trip watcher, invite timeouts and the delayed join check, all of which
		// run on this component.
		StopAllCoroutines();
	}

	/// <returns>true if starting is success</returns>
	public bool StartMatchmaking()
	{
		// Non-leaders get false. The leader drops pending invites first, so only joined entries
		// receive StartMatchmake; entries without a Photon profile are skipped by
		// callRpcProcedure.
		if (Player.isSquadLeader)
		{
			cancelInvitations();
			foreach (var playerProfile in _squadPlayers.Values.Select(x => x.PhotonPlayerProfile))
			{
				callRpcProcedure(MatchmackingRpcCommand, playerProfile);
			}
            
			return true;
		}
		return false;
	}

	public void KickPlayer(string playerId)
	{
		if (Player.isSquadLeader)
		{
			callRpcProcedure(KickRpcCommand, playerId);
		}
	}

	public void InviteFriend(BaseSquadListElement element)
	{
		// Ignores non-leaders and anyone already in the roster, so an invite is not sent twice
		// while one is pending.
		if (!Player.isSquadLeader || _squadPlayers.ContainsKey(element.PlayerId))
		{
			return;
		}

		string friendId = element.PlayerId;

		// The roster entry is added only in the success callback; a failed invite changes nothing.
		GameSocial.InvitePlayerInSquad(friendId, Player.squadId,
		                               ApplicationContext.MasterServerManager.BestServer.id,
		                               () =>
		{
			SocialFriendInfo friend = null;
			InvitationSource source = InvitationSource.None;
			// The relation type decides which element data builds the friend info and which source
			// is recorded. History players get a mask from their Teammate flag.
			switch (element.ElementType)
			{
				case BattleMechs.Client.Api.V1.Squads2.Relation.ClanMember:
					friend = new SocialFriendInfo(element.ClanPlayerProfileWrapperData.Player, IdentityMask.ClanMember);
					source = InvitationSource.Clan;
					break;
				case BattleMechs.Client.Api.V1.Squads2.Relation.Friend:
					friend = element.FriendData;
					source = InvitationSource.Friend;
					break;
				case BattleMechs.Client.Api.V1.Squads2.Relation.History:
					friend = new SocialFriendInfo(element.PlayerFromLastBattleData.Player, element.PlayerFromLastBattleData.Teammate ? IdentityMask.OtherTeamPlayer : IdentityMask.EnemyPlayer);
					source = InvitationSource.History;
					break;
			}

			// Checked again because the roster can change between the invite call and its
			// callback.
			if (!_squadPlayers.ContainsKey(friendId))
			{
				// With an unlisted relation the friend stays null: no entry is added, but the
				// timeout still starts and later finds nothing to remove.
				if (friend != null)
				{
					var squadPlayer = new SquadPlayer(friendId, friend.Player.Name);
					squadPlayer.Source = source;
					addNewPlayerToSquadDictionary(friendId, squadPlayer);
				}

				StartCoroutine(inviteTimeout(MenuContext.SquadController.InvitationTimeout, friendId));
			}

			refreshSquadList();
		},
		failReason =>
		{
		});
	}

	// RPC PROCEDURES

	[RPC]
	private void Kick()
	{
		leave();
	}

	[RPC]
	private void StartMatchmake()
	{
		// Refreshes the available mechs and the matchmaking level, and sets the flag so roster
		// callbacks stop reacting before matching begins.
		Player.garage.UpdateAvailableMechs();
		Player.UpdatePlayerMatchmakingLevel();
		_matchmakingStarted = true;
		_matchmaker.StartMatchmaking();
	}

	/// <summary>
	/// Matchmaker procedure handlers with the same effects as the RPC methods above; the parameters
	/// are not read.
	/// </summary>
	private void ServerKick(Hashtable parameters)
	{
		leave();
	}

	private void ServerStartMatchmake(Hashtable parameters)
	{
		Player.garage.UpdateAvailableMechs();
		Player.UpdatePlayerMatchmakingLevel();
		_matchmakingStarted = true;
		_matchmaker.StartMatchmaking();
	}

	// HELPERS

	private void subscribeToEvents()
	{
		if (_matchmaker == null)
		{
			return;
		}

		_matchmaker.RegisterProcedure(KickRpcCommand, ServerKick);
		_matchmaker.RegisterProcedure(MatchmackingRpcCommand, ServerStartMatchmake);

		_matchmaker.MatchmakerStateChangedEvent += OnMatchmakerStateChanged;
	}

	private void unsubscribeFromEvents()
	{
		if (_matchmaker == null)
		{
			return;
		}

		_matchmaker.RemoveProcedure(KickRpcCommand);
		_matchmaker.RemoveProcedure(MatchmackingRpcCommand);

		_matchmaker.MatchmakerStateChangedEvent -= OnMatchmakerStateChanged;
	}

	/// <summary>
	/// Returns false for players of other squads. As leader, a squad member not in the roster, such
	/// as one whose invite timed out, is kicked instead of added.
	/// </summary>
	private bool tryToAddPlayer(PhotonPlayer player)
	{
		if (!isSquadPlayer(player, Player.squadId))
		{
			return false;
		}

		if (Player.isSquadLeader && !_squadPlayers.ContainsKey(getPlayerId(player)))
		{
			callRpcProcedure(KickRpcCommand, player);
			refreshSquadList();
			return false;
		}

		return AddPlayer(player);
	}

	/// <summary>
	/// Creates an entry if one is missing, then always updates its profile and sets its state from
	/// the squadLeader property. Entries created here keep the default Source for the
	/// accepted-invite analytics.
	/// </summary>
	private bool AddPlayer(PhotonPlayer player)
	{
		string id = getPlayerId(player);
		if (!_squadPlayers.ContainsKey(id))
		{
			addNewPlayerToSquadDictionary(id, new SquadPlayer(id, player.name));
		}
		_squadPlayers[id].PhotonPlayerProfile = player;
		_squadPlayers[id].State = isPlayerSquadLeader(player) ? SquadPlayerState.Leader : SquadPlayerState.InSquad;

		if (!isPlayerSquadLeader(player) && Player.isSquadLeader)
		{
			AnalyticsUtils.TrackSquadInvite(_squadPlayers[id].Source.ToString(), AnalyticsUtils.InvitationStatus.Accepted);
		}

		return true;
	}

	private void addNewPlayerToSquadDictionary(string id, SquadPlayer squadPlayer)
	{
		// Dictionary.Add throws on a duplicate id, so every caller checks ContainsKey first.
		_squadPlayers.Add(id, squadPlayer);
	}

	/// <summary>
	/// Looks up only players that carry a squadId property; returns whether an entry was removed.
	/// </summary>
	private bool removePlayerFromSquadDictionary(PhotonPlayer player)
	{
		if (isPlayerInSquad(player))
		{
			string id = getPlayerId(player);
			return removePlayerFromSquadDictionary(id);
		}

		return false;
	}

	private bool removePlayerFromSquadDictionary(string id)
	{
		if (_squadPlayers.ContainsKey(id))
		{
			var result = _squadPlayers.Remove(id);
			return result;
		}

		return false;
	}

	private void cancelInvitations()
	{
		List<string> inviterPlayerIds = new List<string>();
		foreach (var player in _squadPlayers.Values)
		{
			if (player.State == SquadPlayerState.Invited)
			{
				inviterPlayerIds.Add(player.Id);
			}
		}
		// Ids are collected first because removing entries while enumerating the dictionary's
		// values would throw.
		inviterPlayerIds.ForEach(x => removePlayerFromSquadDictionary(x));
	}

	private string getPlayerId(PhotonPlayer player)
	{
		// Null when the value is not a string; fullPlayersRefresh checks for that.
		return player.customProperties["playerId"] as string;
	}

	private bool isPlayerSquadLeader(PhotonPlayer player)
	{
		// Leadership is marked by the presence of the key, whatever its value.
		return player.customProperties.ContainsKey("squadLeader");
	}

	private bool isPlayerInSquad(PhotonPlayer player)
	{
		return player.customProperties.ContainsKey("squadId");
	}

	private static bool isSquadPlayer(PhotonPlayer player, string squadId)
	{
		// False for a null player, a null squad id or a missing property; otherwise the ids must
		// match exactly.
		if (player != null &&
		    squadId != null &&
		    player.customProperties.ContainsKey("squadId"))
		{
			return squadId.Equals(player.customProperties["squadId"] as string);
		}
		return false;
	}

	public static bool IsSquadPlayer(PhotonPlayer photonPlayer)
	{
		// An empty local squad id counts as having no squad.
		return !string.IsNullOrEmpty(Player.squadId) && isSquadPlayer(photonPlayer, Player.squadId);
	}

	public static string GetPlayerSquadId(PhotonPlayer player)
	{
		if (player.customProperties.ContainsKey("squadId"))
		{
			return player.customProperties["squadId"] as string;
		}
		// Returns an empty string, not null, when the property is absent.
		return string.Empty;
	}

	public static void SetSquadMembershipState(Game.Team.ISquadMember squadMember, PhotonPlayer player)
	{
		squadMember.IsInMySquad = IsSquadPlayer(player);
		squadMember.SquadId = GetPlayerSquadId(player);
	}

	// MATCHMAKER EVENT HANDLERS

	private void OnMatchmakerStateChanged(MatchmakerState newState, MatchmakerState oldState)
	{
		switch (newState)
		{
			// Once matching begins the watcher stops, so a stalled peer no longer triggers the
			// timeout path.
			case MatchmakerState.Matching:
				if (_roundTripStateChecker != null)
				{
					StopCoroutine(_roundTripStateChecker);
				}
				break;
		}
	}

	// PHOTON EVENT HANDLERS

	private IEnumerator DelayedPlayerJoinCheck()
	{
		// Waits half a second after joining a room before rebuilding the roster from the room's
		// player list.
		yield return new WaitForSeconds(0.5f);
		fullPlayersRefresh();
	}

	private void OnJoinedRoom()
	{
		StartCoroutine(DelayedPlayerJoinCheck());
	}

	private void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		if (tryToAddPlayer(player))
		{
			refreshSquadList();
		}
	}

	private void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		if (!isSquadPlayer(player, Player.squadId))
		{
			return;
		}

		if (removePlayerFromSquadDictionary(player))
		{
			// A departing leader raises OnLeaderLeftTheSquad without a list refresh; a departing
			// member refreshes the list only before matchmaking.
			if (isPlayerSquadLeader(player))
			{
				tryToCallEvent(OnLeaderLeftTheSquad);
			}
			else if (!_matchmakingStarted)
			{
				refreshSquadList();
			}
		}
	}

	private void OnConnectionFail(DisconnectCause cause)
	{
		if (Player.squadId == null)
		{
			return;
		}

		// Reduces to leader or timeout: the leader reacts to any cause, members only to timeouts.
		if (Player.isSquadLeader ||
		    (!Player.isSquadLeader && cause == DisconnectCause.TimeoutDisconnect))
		{
			GameUI.CoreGameUI.HideLoadingSplash();

			if (_roundTripStateChecker != null)
			{
				StopCoroutine(_roundTripStateChecker);
			}
			GameUI.ErrorPopup.Create(Localization.GetText("error/hangar_loading"), leave);
		}
	}

	private void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
	{
		if (_matchmakingStarted || string.IsNullOrEmpty(Player.squadId))
		{
			return;
		}

		// Photon passes the player and the changed properties as a two-element array.
		PhotonPlayer player = playerAndUpdatedProps[0] as PhotonPlayer;
		Hashtable props = playerAndUpdatedProps[1] as Hashtable;

		bool squadPropertyWasChanged = false;
		// Only squadId or squadLeader changes matter; other property updates are ignored.
		foreach (DictionaryEntry e in props)
		{
			if ("squadId".Equals((string)e.Key) || "squadLeader".Equals((string)e.Key))
			{
				squadPropertyWasChanged = true;
				break;
			}
		}

		if (!squadPropertyWasChanged)
		{
			return;
		}

		if (Equals(player, PhotonNetwork.player))
		{
			// The local player's own change rebuilds the whole roster; another player's change
			// goes through tryToAddPlayer.
			if (!isPlayerInSquad(player)) // this player was kicked
			{
				leave();
				return;
			}
			fullPlayersRefresh();
		}
		else if (tryToAddPlayer(player))
		{
			refreshSquadList();
		}
	}

	// PRIVATE

	private void refreshSquadList()
	{
		tryToCallEvent(onInvitedPlayersCountChanged);
		tryToCallEvent(onSquadPlayersListChanged);
	}

	private void leave()
	{
		if (onLeave != null)
		{
			onLeave();
		}
	}

	private void fullPlayersRefresh()
	{
		// Rebuilds the roster from the room's players. Known squad members get their old entries
		// back, keeping Source, before tryToAddPlayer updates them. Entries for anyone not in the
		// room, such as pending invites, are dropped.
		var previousPlayers = new Dictionary<string, SquadPlayer>(_squadPlayers);
		_squadPlayers.Clear();

		foreach (var player in PhotonNetwork.playerList)
		{
			string id = getPlayerId(player);
			if (id != null && previousPlayers.ContainsKey(id) && !_squadPlayers.ContainsKey(id) &&
			    isSquadPlayer(player, Player.squadId))
			{
				addNewPlayerToSquadDictionary(id, previousPlayers[id]);
			}
			tryToAddPlayer(player);
		}

		refreshSquadList();
	}

	private void callRpcProcedure(string procedure, string id)
	{
		// Unknown ids are ignored. The call uses the entry's Photon profile, which stays null
		// until the player joins.
		if (_squadPlayers.ContainsKey(id))
		{
			callRpcProcedure(procedure, _squadPlayers[id].PhotonPlayerProfile);
		}
	}

	private void callRpcProcedure(string procedure, PhotonPlayer photonPlayerProfile)
	{
		if (photonPlayerProfile == null)
		{
			return;
		}

		MatchMakingController.Matchmaker.RemoteCallProcedure(photonPlayerProfile, procedure);
	}

	private IEnumerator inviteTimeout(float time, string playerId)
	{
		yield return new WaitForSeconds(time);

		// Only entries still marked Invited are removed; a player who joined in the meantime has
		// another state and stays.
		if (_squadPlayers.ContainsKey(playerId) &&
		    _squadPlayers[playerId].State == SquadPlayerState.Invited)
		{
			if (Player.isSquadLeader)
			{
				AnalyticsUtils.TrackSquadInvite(_squadPlayers[playerId].Source.ToString(), AnalyticsUtils.InvitationStatus.Timeout);
			}
			removePlayerFromSquadDictionary(playerId);
			refreshSquadList();
			tryToCallEvent(onFriendsWasLoaded);
		}
	}

	/// <summary>
	/// Each outer pass snapshots the round-trip time and variance, and the inner loop compares them
	/// once per second. Any change hides the splash and starts a new pass. After 11 unchanged
	/// checks the splash shows. After 16, the master data is marked dirty and OnConnectionFail runs
	/// with a timeout cause, which stops this watcher.
	/// </summary>
	private IEnumerator checkRoundTripState(PhotonPeer peer)
	{
		if (peer == null)
		{
			yield break;
		}

		while (true)
		{
			bool lockedInterface = false;
			int noChangeTimer = 0;
			int currentRoundTrip = peer.RoundTripTime;
			int currentRoundtripVariety = peer.RoundTripTimeVariance;

			while (true)
			{
				// StopSquadCreation clears the squad id, which ends the watcher; a splash this
				// watcher showed is hidden first.
				if (Player.squadId == null)
				{
					if (lockedInterface)
					{
						GameUI.CoreGameUI.HideLoadingSplash();
					}

					yield break;
				}

				yield return new WaitForSeconds(RoundTripCheckingFrequency);

				if (currentRoundTrip == peer.RoundTripTime && currentRoundtripVariety == peer.RoundTripTimeVariance)
				{
					noChangeTimer++;
					if (noChangeTimer > MaxNoChangeRoundtripTime && !lockedInterface)
					{
						lockedInterface = true;
						GameUI.CoreGameUI.ShowLoadingSplash(true);
					}

					if (noChangeTimer > MaxNoChangeRoundtripTime + 5) //5 sec delay to kill player
					{
						ApplicationContext.MasterServerManager.SetDirty();
						OnConnectionFail(DisconnectCause.TimeoutDisconnect);
					}
				}
				else
				{
					if (lockedInterface)
					{
						GameUI.CoreGameUI.HideLoadingSplash();
					}
					break;
				}
			}
		}
	}

	private void tryToCallEvent(Action actionToCall)
	{
		// Skips invocation when no handler is attached.
		if (actionToCall != null)
		{
			actionToCall();
		}
	}
}
