/*
 * Runs client-side matchmaking over a Photon UDP peer. Connect asks the master server manager for
 * a server, Connect(server, port) queues a connect task with the player's level, id, platform and
 * squad data, and StartMatchmaking switches to Matching and joins the squad group. Server events
 * update the unmatched-player count, store the actor number sent on cancel, dispatch group
 * procedures to callbacks registered by name, and on a match-found event load the match scene and
 * create the match. Drops and failed connects start a single reconnection coroutine that retries
 * at the settings' interval. Reset restores most fields but keeps match data while GoingToMatch.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Message;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Game.Core;
using Game.Match;
using Game.Network;
using ExitGames.Client.Photon;

using UnityEngine;
using Game.Team;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class ServerBasedMatchmaker : Game.Network.PeerManager, IServerMatchmaker
{
    const string _mmPort = "5055";
    const int _maxNoChangeRoundtripTime = 10; // in seconds
    const int _manualTimeoutTime = 5; //in seconds
    const float _roundTripCheckingFrequency = 1.0f;
    const float _checkConnectionTimeout = 3.0f;
    /// <summary>
    /// Event code on which OnEvent reads the unmatched-player count.
    /// </summary>
    const byte UnmatchedPlayersEventCode = 105;

    public int serverIndex = 0;
    Dictionary<string, Action<Hashtable>> _registeredProcedures;
    MatchmakerState _matchmakerState;
    public event Action<MatchmakerState,MatchmakerState> MatchmakerStateChangedEvent;

    int _unmatchedPlayerCount;
    public event Action<int,int> UnmatchedPlayerCountChangedEvent;

    string _matchId;
    string _locationName;
    string _serverAddress;
    string _matchServerAddress;

    /// <summary>
    /// Ensures only one reconnection coroutine runs. Reset clears the flag, so a running coroutine
    /// exits after its current wait.
    /// </summary>
    bool _isReconnectionOnFailCoroutineRunning = false;
    /// <summary>
    /// -1 means no team; OnMatchSceneLoaded assigns a team only when this is 0 or more.
    /// </summary>
    int _teamIndex = -1;

    /// <summary>
    /// Actor number taken from the server's cancel event. It is added to the next connect
    /// parameters when it is 0 or more, and Reset sets it to -1 unless the matchmaker is going to a
    /// match.
    /// </summary>
    int _actorNr;

    /// <summary>
    /// Set when a squad join is asked for outside Matching; OnConnectMMSuccess then sends the join.
    /// </summary>
    bool _isNeedAddSquadToMatching = false;
	/// <summary>
	/// Records that matchmaking was requested, so a successful reconnect restarts it.
	/// </summary>
	bool _matchmakingStarted = false;

    /// <summary>
    /// Reconnect attempts left before Reconnect falls back to a full Reset. It is refilled from
    /// MaxRetries by Reset and by each successful connect.
    /// </summary>
    int _reconnectTryCounter = 0;

    GameUI.UniversalPopup _noConnectionPopup;
    Coroutine _checkConnectionCoroutine = null;

    MatchMakingController _mmController;

    /// <summary>
    /// Times the search from Connect until a match is found; GoToMatch reports it in whole seconds.
    /// </summary>
    Stopwatch _stopwatch;

    NetworkingPeer _peer;
    
    /// <summary>
    /// Holder of the pending master-server lookup; Reset releases it.
    /// </summary>
    private Game.Core.Holder _searchBestServerHolder;

    /// <summary>
    /// While GoingToMatch, the match and address data and the state are kept, so OnMatchSceneLoaded
    /// can still read them. The rest is always reset, and the new dictionary drops every registered
    /// procedure.
    /// </summary>
    void Reset(MatchmakerState targetState)
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "Reset", targetState.ToString());
        if (State != MatchmakerState.GoingToMatch)
        {
            _actorNr = -1;
            _serverAddress = string.Empty;
            _matchServerAddress = string.Empty;
            _matchId = null;
            _locationName = null;            
            State = targetState;
        }  
        Game.Core.Holder.SafeRelease(ref _searchBestServerHolder);
        _isReconnectionOnFailCoroutineRunning = false;
		UnmatchedPlayerCount = 0;
        _reconnectTryCounter = maxRetries;
        _matchmakingStarted = false;
        _registeredProcedures = new Dictionary<string, Action<Hashtable>>();
    }

    public ServerBasedMatchmaker(MatchMakingController mmController)
    {
        // The controller must be set before Reset, because Reset reads MaxRetries through it.
        _mmController = mmController;
        _stopwatch = new Stopwatch();

        Reset(MatchmakerState.Disconnected);
        App.Instance.Resolve(this);
        // The peer is created with an empty address; the real address goes to each connect task.
        _peer = new NetworkingPeer(this, string.Empty, ConnectionProtocol.Udp);
        this.updateInterval = 100;
        Init(_peer);
        Begin();
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "Constructor", String.Empty);
    }

    /// <summary>
    /// The setter raises MatchmakerStateChangedEvent only on a real change, with the new state
    /// first and the old state second.
    /// </summary>
    public MatchmakerState State
    {
        get { return _matchmakerState; }
        private set
        {
            if (value != _matchmakerState)
            {
                MatchmakerState old = _matchmakerState;
                _matchmakerState = value;
                if (MatchmakerStateChangedEvent != null)
                    MatchmakerStateChangedEvent(value, old);

            }
        }
    }


    public override void OnStatusChanged(StatusCode statusCode)
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "OnStatusChanged", statusCode.ToString());

        base.OnStatusChanged(statusCode);
        // Drops are handled while connecting, connected or matching; in other states the status
        // change is ignored here.
        if (State != MatchmakerState.Matching
            && State != MatchmakerState.Connected
            && State != MatchmakerState.Connecting)
            return;
        // Only a disconnect is acted on. It sets Disconnected, zeroes the unmatched count and
        // starts the reconnection coroutine unless one is already running.
        if (_peer.PeerState == PeerStateValue.Disconnected)
        {
            State = MatchmakerState.Disconnected;
            UnmatchedPlayerCount = 0;

            if (!_isReconnectionOnFailCoroutineRunning)
            {
                RestApiClient.MonoBehaviour.StartCoroutine(ReconnectionOnFailCoroutine());
            }
        }
    }

    /// <summary>
    /// Unlike State, this setter raises its event on every assignment, even when the value is
    /// unchanged.
    /// </summary>
    public int UnmatchedPlayerCount
    {
        get { return _unmatchedPlayerCount; }
        private set
        {
            int old = _unmatchedPlayerCount;
            _unmatchedPlayerCount = value;
            if (UnmatchedPlayerCountChangedEvent != null)
                UnmatchedPlayerCountChangedEvent(value, old);
        }
    }

    public void AddSquadToMatching()
    {
        // Without a squad id nothing is sent and no pending join is recorded.
        if (string.IsNullOrEmpty(Player.squadId))
        {
            return;
        }

        if(State == MatchmakerState.Matching)
        {
            // The flag is cleared before sending, so a later successful connect does not send the
            // join again.
            _isNeedAddSquadToMatching = false;

            Dictionary<byte, object> opMatchMakingJoinGroupReq = new Dictionary<byte, object>();
            opMatchMakingJoinGroupReq[(byte)(EOpMatchMakingJoinGroup.eSquadId)] = Player.squadId;                                            

            _peer.OpCustom((byte)EMatchMakingMessages.eOpMatchMakingJoinGroup, opMatchMakingJoinGroupReq, true);
        }
        else
        {
            // Outside Matching the join waits until OnConnectMMSuccess.
            _isNeedAddSquadToMatching = true;
        }
    }

    /// <summary>
    /// Calls a procedure on the group member with the player's actor ID. When parameters is null
    /// the key is left out, and the receiving OnEvent then passes null parameters.
    /// </summary>
    public void RemoteCallProcedure(PhotonPlayer player, string procedureName, Hashtable parameters)
    {
        Dictionary<byte, object> opMatchMakingGroupProcedureReq = new Dictionary<byte, object>();
        opMatchMakingGroupProcedureReq[(byte)(EOpMatchMakingGroupProcedure.eActorNr)] = player.ID;
        opMatchMakingGroupProcedureReq[(byte)(EOpMatchMakingGroupProcedure.eProcedureName)] = procedureName;
        if (parameters != null)
            opMatchMakingGroupProcedureReq.Add((byte)(EOpMatchMakingGroupProcedure.eParameters), parameters);

        _peer.OpCustom((byte)EMatchMakingMessages.eOpMatchMakingGroupProcedure, opMatchMakingGroupProcedureReq, true);
    }

    public void RegisterProcedure(string procedureName, Action<Hashtable> callback)
    {
        // Dictionary.Add throws on a duplicate name. Each Reset clears all registrations.
        _registeredProcedures.Add(procedureName, callback);
    }

    public void RemoveProcedure(string procedureName)
    {
        _registeredProcedures.Remove(procedureName);
    }

    public void HandleRemoteCallEvent(string procedureName, Hashtable parameters)
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "HandleRemoteCallEvent", procedureName);

        Action<Hashtable> callback;
        // Unknown or empty names, null callbacks and calls after Dispose, when the dictionary is
        // null, are ignored without error.
        if (_registeredProcedures != null && !string.IsNullOrEmpty(procedureName) && _registeredProcedures.TryGetValue(procedureName, out callback))
        {
            if (callback != null)
            {
                callback(parameters);
            }
        }
    }

    public void StartMatchmaking()
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "StartMatchmaking", String.Empty);

        // Matching is set before the squad join, so AddSquadToMatching sends it at once instead of
        // deferring it.
        State = MatchmakerState.Matching;
        _matchmakingStarted = true;
        AddSquadToMatching();
    }

    public int maxRetries
    {
        get
        {
            return _mmController.Settings.MaxRetries;
        }
    }

    public float reconnectionOnFailInterval
    {
        get { return _mmController.Settings.ReconnectionOnFailInterval; }
    }

    /// <summary>
    /// Restarts the search stopwatch and looks up the master server. The lookup receives Connect as
    /// its success callback and ConnectToServerFailed as its failure callback.
    /// </summary>
    public void Connect()
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "Connect", String.Empty);

        if (_stopwatch.IsRunning)
        {
            _stopwatch.Stop();
        }

        _stopwatch.Reset();
        _stopwatch.Start();
       
        _searchBestServerHolder = ApplicationContext.MasterServerManager.GetMasterServer(Connect, ConnectToServerFailed);
    }

    private void ConnectToServerFailed()
    {
        if (!_isReconnectionOnFailCoroutineRunning)
        {
            RestApiClient.MonoBehaviour.StartCoroutine(ReconnectionOnFailCoroutine());
        }
    }

    public void Connect(string server, int port)
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "Connect", server + ":" + port);
        _serverAddress = server;
        string serverAddress = string.Format("{0}:{1}", server, port);

        State = MatchmakerState.Connecting;

         Dictionary<byte, object> connectParams = new Dictionary<byte, object>()
        {
            { (byte)EPropKeys.eMatchMakingSkill, _mmController.GetPlayerLevel() },
            { (byte)EPropKeys.ePlayerID, Player.id },
            { (byte)EPropKeys.ePlatform, NetworkManager.instance.platform},
        };
         if (Player.squadId != null)
             connectParams[(byte)EPropKeys.eSquadID] = Player.squadId;

     

         Game.Network.Hashtable squadCustomProperties = new Game.Network.Hashtable();
         if (Player.squadId != null)
             squadCustomProperties["squadId"] = Player.squadId;
         if (Player.isSquadLeader)
             squadCustomProperties["squadLeader"] = 1;
         squadCustomProperties["playerId"] = Player.id;
         // The byte key ePlayerID carries Player.name, while the string key "playerId" carries
         // Player.id.
         squadCustomProperties[(byte)EHashtableKeys.ePlayerID] = Player.name;
        connectParams[(byte)EPropKeys.eSquadProperties]=squadCustomProperties;
        
        // Sends the actor number kept from an earlier cancel event on reconnect; -1 leaves it out.
        if (0 <= _actorNr)
        {
            connectParams[(byte)EHashtableKeys.eActorNumber] = _actorNr;
        }        

        // The queued task calls OnConnectMMSuccess or OnConnectMMFail when it ends.
        AddOperation(new ConnectMatchMakingOnMasterTask(_peer, serverAddress, connectParams, OnConnectMMSuccess, OnConnectMMFail));
    }

    void OnConnectMMSuccess()
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "OnConnectMMSuccess", String.Empty);

        State = MatchmakerState.Connected;
        // A successful connect restores the full retry budget.
        _reconnectTryCounter = _mmController.Settings.MaxRetries;
		// After a reconnect, matching resumes if it had been started, and any deferred squad join
		// is sent.
		if(_matchmakingStarted)
		{
			StartMatchmaking();
		}
        if (_isNeedAddSquadToMatching)
        {
            AddSquadToMatching();
        }
        if(_noConnectionPopup != null)
        {
            _noConnectionPopup.Close();
            _noConnectionPopup = null;
        }
    }

    void OnConnectMMFail(PeerTaskFailReason reason)
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "OnConnectMMFail", reason.ToString());
        AnalyticsUtils.OnMatchmakingFailed(ResponseError.None, reason.ToString(), "ServerBased");
        // Banned and Busy end in their own states without a retry; any other reason starts the
        // reconnection coroutine unless one is running.
        switch (reason)
        {
            case PeerTaskFailReason.Banned:
                State = MatchmakerState.Banned;
                break;
            case PeerTaskFailReason.Busy:
                State = MatchmakerState.Busy;
                break;
            default:
                if (!_isReconnectionOnFailCoroutineRunning)
                {
                    RestApiClient.MonoBehaviour.StartCoroutine(ReconnectionOnFailCoroutine());
                }
                break;
        }
    }

    public void Cancel()
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "Cancel", String.Empty);

        // Reset sets Canceled and clears the coroutine flag, so a running reconnection loop stops
        // after its wait.
        Reset(MatchmakerState.Canceled);
        ForceStop();
    }

    public override void OnEvent(EventData eventData)
    {
        base.OnEvent(eventData);
        switch (eventData.Code)
        {
            case (byte)EMatchMakingMessages.eOpMatchMakingCancel:
                {
                    // The actor number is stored only when it arrives as an int.
                    object actorNr = eventData.Parameters[(byte)EOpMatchMakingCancelReq.eActorNr];
                    if (actorNr is int)
                        _actorNr = (int)actorNr;
                }
                break;
            case UnmatchedPlayersEventCode:
                int unmatchedPlayerCount = (int)eventData.Parameters[(byte)(EOpMatchMakingJoinGroup.eUnmatchedPlayers)];
                // The property setter raises UnmatchedPlayerCountChangedEvent even if the count
                // did not change.
                UnmatchedPlayerCount = unmatchedPlayerCount;                
                break;
            case (byte)EMatchMakingMessages.eOpMatchFound:
                {
                    string matchId = (string)(eventData.Parameters[(byte)EOpMatchFound.eMatchId]);
                    string locationName = (string)(eventData.Parameters[(byte)EOpMatchFound.eMatchLocation]);
                    string serverAddress = (string)(eventData.Parameters[(byte)EOpMatchFound.eServerAddress]);
                    // The team index arrives as a byte, so it is 0 to 255, and it is widened to
                    // int for GoToMatch.
                    byte teamIndex = (byte)(eventData.Parameters[(byte)EOpMatchFound.eMatchTeamIndex]);
                    // The arguments follow the order of the GoToMatch parameters.
                    GoToMatch(matchId, locationName, teamIndex, serverAddress);
                }
                break;
            case (byte)EMatchMakingMessages.eOpMatchMakingGroupProcedure:
                string procedureName = (string)eventData.Parameters[(byte)EOpMatchMakingGroupProcedure.eProcedureName];
                object parametersObject = null;
                Hashtable parameters = null;
                // Parameters are optional; when the key is missing, null is passed on.
                if (eventData.Parameters.TryGetValue((byte)EOpMatchMakingGroupProcedure.eParameters, out parametersObject))
                {
                    parameters = (Hashtable)parametersObject;
                }
                HandleRemoteCallEvent(procedureName, parameters);
                break;
        }
    }

    void Reconnect()
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "Reconnect", String.Empty);
        // A player without a squad has the master server choice marked dirty before reconnecting.
        if (Player.squadId == null)
        {
            ApplicationContext.MasterServerManager.SetDirty();
        }
        // Example with MaxRetries 5: five failed rounds decrement the counter from 5 to 0. On the
        // sixth, Reset refills it, sets Disconnected and clears the matching and coroutine flags,
        // the peer is disconnected if needed, and Connect still runs. The cleared flag then ends
        // the coroutine after its next wait.
        if (_reconnectTryCounter <= 0)
        {
            Reset(MatchmakerState.Disconnected);
            if (_peer.PeerState != PeerStateValue.Disconnected)
            {
                this.AddOperation(new DisconnectPhotonTask(_peer));
            }
        }
        else
        {
            _reconnectTryCounter--;
        }
        Connect();
    }

    /// <summary>
    /// Each attempt follows a wait of ReconnectionOnFailInterval seconds. The loop exits when the
    /// flag was cleared during the wait or the state is no longer Disconnected, Connected or
    /// Connecting. Clearing the flag on exit lets a later failure start a new loop.
    /// </summary>
    IEnumerator ReconnectionOnFailCoroutine()
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "ReconnectionOnFailCoroutine", String.Empty);
            _isReconnectionOnFailCoroutineRunning = true;
            while (true)
            {
                yield return new WaitForSeconds(reconnectionOnFailInterval);
                if (!_isReconnectionOnFailCoroutineRunning)
                    break;
                bool shouldPerformReconnect = State == MatchmakerState.Disconnected
                            || State == MatchmakerState.Connected
                            || State == MatchmakerState.Connecting;
                if (!shouldPerformReconnect)
                    break;
                Reconnect();
            }
            _isReconnectionOnFailCoroutineRunning = false;
    }

    /// <summary>
    /// The events are nulled before Reset, so Reset's state and count changes notify no one. A null
    /// procedure map makes HandleRemoteCallEvent ignore later calls.
    /// </summary>
    public override void Dispose()
    {
        AnalyticsUtils.TrackMMLifecycle("ServerBased", "Dispose", String.Empty);

        End();
        UnmatchedPlayerCountChangedEvent = null;
        MatchmakerStateChangedEvent = null;
        Reset(MatchmakerState.Disconnected);
        _registeredProcedures = null;
    }

    /// <summary>
    /// Returns 0 when the level property is absent; a value that is present is unboxed as int.
    /// </summary>
    int GetPlayerLevel(PhotonPlayer player)
    {
        object level = player.customProperties[_mmController.Settings.LevelPropertyName];

        if (level != null)
        {
            return (int)level;
        }

        return 0;
    }

    /// <summary>
    /// Stores the match data and then enters GoingToMatch, which keeps Reset from clearing that
    /// data. The matchmaking peer is disconnected, and the match scene loads with
    /// OnMatchSceneLoaded as its callback.
    /// </summary>
    protected virtual void GoToMatch(string matchId, string locationName, int teamIndex, string serverAddress)
    {
        _matchServerAddress = serverAddress;
        _matchId = matchId;
        _locationName = locationName;
        _teamIndex = teamIndex;
        State = MatchmakerState.GoingToMatch;       

        _stopwatch.Stop();
        // Integer division reports whole seconds, e.g. 12,345 ms gives 12.
        AnalyticsUtils.GoToMatch(_locationName, _matchId, _teamIndex, _matchServerAddress, (int)_stopwatch.ElapsedMilliseconds / 1000, "ServerBased");

       
        if (_peer.PeerState != PeerStateValue.Disconnected)
        {
            this.AddOperation(new DisconnectPhotonTask(_peer));
        }

        ApplicationContext.LevelController.LoadSceneWithBgFreeze(locationName, -1, OnMatchSceneLoaded, "ServerBasedMatchmaker");
    }
    /// <summary>
    /// Creates the match for the loaded scene and copies the stored match data into it. A team is
    /// set only for team matches with an index of 0 or more, and the match id is cleared
    /// afterwards.
    /// </summary>
    private void OnMatchSceneLoaded()
    {
        AnalyticsUtils.OnMatchSceneLoaded(_locationName, _matchId, _teamIndex, _matchServerAddress);
        INetworkMatch match = _mmController.CreateMatch();
        match.matchId = _matchId;
        match.locationName = _locationName;
        match.serverAddress = _matchServerAddress;
        if (0 <= _teamIndex)
        {
            ITeamMatch tmatch = match as ITeamMatch;
            if (tmatch != null)
            {
                tmatch.team = TeamManager.GetTeamWithIndex(_teamIndex);
            }
        }
        _matchId = null;
    }
    
}
