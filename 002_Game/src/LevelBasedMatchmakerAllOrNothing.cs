/// <summary>
/// Groups the players in a shared Photon room into matches by level and party, then sends each
/// matched player to a match scene with a team. Connect joins the room. StartMatching announces the
/// local player by RPC, and every peer that is matching adds the sender, so each client keeps its
/// own pool of groups sorted into buckets by level. A coroutine calls MatchPlayers at intervals; on
/// the master client, or on any client past its wait deadline, this picks whole groups that add up
/// to a required player count, may ask them to confirm, splits them into two teams and sends each
/// player a match id and team index. Receivers wait briefly so that a master's choice can override
/// another peer's, then disconnect and load a scene where the match prefab is created.
/// </summary>
public class LevelBasedMatchmakerAllOrNothing : UnityEngine.MonoBehaviour, IMatchmaker {
    /// <summary>
    /// Passed as the options argument of RemoteMatchPlayer to ask for a confirmation instead of
    /// giving a team index. It differs from team indices 0 and 1 and from -1, which leaves the team
    /// unset.
    /// </summary>
    private const int NeedConfirmationRemoteMatchOption = -2;

    private InternalState _internalState;
    private MatchmakerState _matchmakerState;
    /// <summary>
    /// Counts pooled players not yet taken by a match. It is changed only through the
    /// unmatchedPlayerCount property, so listeners are notified.
    /// </summary>
    private int _unmatchedPlayerCount;

    [UnityEngine.SerializeField]
    private int _minPlayerCount;
    [UnityEngine.SerializeField]
    private int _minGroupCount;

    /// <summary>
    /// Cached WaitForSeconds for _matchPlayersInterval. Awake and the matchPlayersInterval setter
    /// rebuild it whenever the interval changes.
    /// </summary>
    private UnityEngine.YieldInstruction _matchPlayersIntervalInstruction;

    /// <summary>
    /// Time.time after which this client stops relying on the master. From then on it runs matching
    /// itself, widens the level window, lowers the player count and skips confirmation.
    /// StartMatchmaking sets it from _maxWaitTime.
    /// </summary>
    private float _maxLocalPlayerMatchingTime;

    [UnityEngine.SerializeField]
    private float _matchPlayersInterval;

    /// <summary>
    /// Highest level a player can have. Levels are clamped to 0.._maxLevel, and bucket _maxLevel +
    /// 1 holds party groups still in their start delay.
    /// </summary>
    [UnityEngine.SerializeField]
    private int _maxLevel;
    /// <summary>
    /// Width of the level window, in levels, that one match may span. Before the deadline only
    /// _minLevelRange is tried; after it, widths up to _maxLevelRange are tried.
    /// </summary>
    [UnityEngine.SerializeField]
    private int _minLevelRange;
    [UnityEngine.SerializeField]
    private int _maxLevelRange;

    /// <summary>
    /// Player count tried first. After the deadline the count steps down by _playerCountStep to
    /// minPlayerCount; for example 8, step 2 and minimum 4 try 8, 6 and 4.
    /// </summary>
    [UnityEngine.SerializeField]
    private int _maxPlayerCount;
    [UnityEngine.SerializeField]
    private int _playerCountStep;

    [UnityEngine.SerializeField]
    private float _maxWaitTime;

    /// <summary>
    /// Seconds a newly seen party waits in the delayed bucket, so its other members can be added
    /// before its level is fixed.
    /// </summary>
    [UnityEngine.SerializeField]
    private float _newGroupMatchingDelay;

    /// <summary>
    /// When set, the local player is never pooled and never enters a match. This client then only
    /// matches others and answers confirmation requests from anyone.
    /// </summary>
    [UnityEngine.SerializeField]
    private bool _preventMatchSelf;

    /// <summary>
    /// Pool of groups indexed by level. Index _maxLevel + 1 holds party groups not yet released by
    /// CheckDelayedGroups.
    /// </summary>
    private System.Collections.Generic.List<Group>[] _groupsByLevel;
    /// <summary>
    /// Maps a Photon player ID to the group holding that player. AddPlayer also uses it to ignore a
    /// player it already holds.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, Group> _playersMap;
    /// <summary>
    /// Holds party groups only, keyed by the value of the group id custom property. Solo groups
    /// have a null id and are never stored here.
    /// </summary>
    private System.Collections.Generic.Dictionary<object, Group> _groupsMap;

    /// <summary>
    /// Id of the pending or chosen match. While the client is in DelayedGoingToMatch, a later offer
    /// may replace it.
    /// </summary>
    private string _matchId;

    /// <summary>
    /// Time.time at which an unconfirmed match is dropped and its players go back to the pool.
    /// </summary>
    private float _maxMatchedConfirmationTime;

    [UnityEngine.SerializeField]
    private float _matchedConfirmationTimeout;

    /// <summary>
    /// Groups taken by the last successful MatchPlayers call. They stay in selection order until
    /// AssignTeamsToMatchedGroups sorts them.
    /// </summary>
    private System.Collections.Generic.List<Group> _matchedGroups;
    private int _matchedPlayerCount;
    /// <summary>
    /// Confirmations still awaited. RemotePlayerConfirm calls SendMatchedGroupsToMatch once this
    /// reaches zero.
    /// </summary>
    private int _unconfirmedPlayerCount;

    private PhotonView _photonView;

    /// <summary>
    /// Stops a second MatchPlayersCoroutine from starting. The coroutine clears the flag when it
    /// exits.
    /// </summary>
    private bool _isMatchPlayersCoroutineRunning;

    [UnityEngine.SerializeField]
    private float _reconnectionInterval;
    /// <summary>
    /// Time.time after which the matching loop reconnects to the room; see shouldReconnect.
    /// </summary>
    private float _timeToReconnect;

    [UnityEngine.SerializeField]
    private string _matchmakingRoomName;
    [UnityEngine.SerializeField]
    private int _serverIndex;

    [UnityEngine.SerializeField]
    private string[] _matchSceneNames;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject _matchPrefab;

    private bool _isReconnectionOnFailCoroutineRunning;
    [UnityEngine.SerializeField]
    private float _reconnectionOnFailInterval;

    [UnityEngine.SerializeField]
    private Game.Network.NetworkManager _networkManager;

    [UnityEngine.SerializeField]
    private string _levelPropertyName;
    [UnityEngine.SerializeField]
    private string _groupIdPropertyName;

    /// <summary>
    /// Team index handed to the match when its scene loads. -1 leaves the team unset.
    /// </summary>
    private int _teamIndex;

    /// <summary>
    /// Set by StartMatchmaking so that ConnectionFinished goes on to StartMatching instead of
    /// stopping at Connected.
    /// </summary>
    private bool _startMatchingOnConnected;

    [UnityEngine.SerializeField]
    private OnStartAction _onStartAction;

    public event System.Action<MatchmakerState, MatchmakerState> MatchmakerStateChangedEvent;
    public event System.Action<int, int> UnmatchedPlayerCountChangedEvent;

    /// <summary>
    /// Builds the level buckets, sized _maxLevel + 2 so the delayed bucket fits, and registers this
    /// instance with MatchmakerProvider. It sets _serverIndex to -1 whatever the serialized value
    /// is, so the first join does not name a server and the index actually used is read back in
    /// ConnectionFinished.
    /// </summary>
    void Awake() {
        _serverIndex = -1;

        _photonView = gameObject.GetComponent<PhotonView>();

        _groupsByLevel = new System.Collections.Generic.List<Group>[_maxLevel + 2];
        for (int i = 0; i < _groupsByLevel.Length; i++) {
            _groupsByLevel[i] = new System.Collections.Generic.List<Group>();
        }
        _playersMap = new System.Collections.Generic.Dictionary<int, Group>();
        _groupsMap = new System.Collections.Generic.Dictionary<object, Group>();

        _matchedGroups = new System.Collections.Generic.List<Group>();

        _matchPlayersIntervalInstruction = new UnityEngine.WaitForSeconds(_matchPlayersInterval);

        _teamIndex = -1;

        MatchmakerProvider.matchmaker = this;
    }

    void Start() {
        switch (_onStartAction) {
            case OnStartAction.Connect :
                Connect();
                break;
            case OnStartAction.StartMatchmaking :
                StartMatchmaking();
                break;
        }
    }

    /// <summary>
    /// Listeners are dropped first, so the disconnect and state changes below raise no events. A
    /// client already GoingToMatch keeps its state and match id; any other client ends
    /// Disconnected. The provider is cleared only if it still points at this instance.
    /// </summary>
    void OnDestroy() {
        UnmatchedPlayerCountChangedEvent = null;
        MatchmakerStateChangedEvent = null;

        if (Game.Network.NetworkManager.instance != null) {
            Game.Network.NetworkManager.instance.Disconnect(null);
        }

        if (matchmakerState != MatchmakerState.GoingToMatch) {
            _matchId = null;
            _internalState = InternalState.Disconnected;
            matchmakerState = MatchmakerState.Disconnected;
        }

        Reset();

        _groupsByLevel = null;
        _playersMap = null;
        _groupsMap = null;

        _matchedGroups = null;

        _matchPlayersIntervalInstruction = null;
        _photonView = null;
        _matchSceneNames = null;

        if (object.ReferenceEquals(MatchmakerProvider.matchmaker, this)) {
            MatchmakerProvider.matchmaker = null;
        }
    }

    /// <summary>
    /// Empties the pool, the player and group maps and any pending match. unmatchedPlayerCount is
    /// set through its property, so its event fires with 0. The null checks let this run when the
    /// collections are not built or have already been released.
    /// </summary>
    void Reset() {
        if (_playersMap != null) _playersMap.Clear();
        if (_groupsMap != null) _groupsMap.Clear();
        if (_groupsByLevel != null) {
            for (int i = 0; i < _groupsByLevel.Length; i++) {
                _groupsByLevel[i].Clear();
            }
        }
        unmatchedPlayerCount = 0;
        if (_matchedGroups != null) _matchedGroups.Clear();
        _matchedPlayerCount = 0;
        _unconfirmedPlayerCount = 0;
    }

    /// <summary>
    /// The setter raises MatchmakerStateChangedEvent with (new, old) only when the value actually
    /// changes.
    /// </summary>
    public MatchmakerState matchmakerState {
        get {
            return _matchmakerState;
        }
        private set {
            if (value != _matchmakerState) {
                MatchmakerState oldValue = _matchmakerState;
                _matchmakerState = value;
                if (MatchmakerStateChangedEvent != null) {
                    MatchmakerStateChangedEvent(value, oldValue);
                }
            }
        }
    }

    public int minPlayerCount {
        get {
            return _minPlayerCount;
        }
        set {
            _minPlayerCount = value;
        }
    }

    public int maxPlayerCount {
        get {
            return _maxPlayerCount;
        }
        set {
            _maxPlayerCount = value;
        }
    }

    /// <summary>
    /// Unlike matchmakerState, this setter raises its event on every assignment, even when the
    /// value is the same. The arguments are (new, old).
    /// </summary>
    public int unmatchedPlayerCount {
        get {
            return _unmatchedPlayerCount;
        }
        set {
            int oldValue = _unmatchedPlayerCount;
            _unmatchedPlayerCount = value;
            if (UnmatchedPlayerCountChangedEvent != null) {
                UnmatchedPlayerCountChangedEvent(value, oldValue);
            }
        }
    }

    public float maxLocalPlayerMatchingTime {
        get {
            return _maxLocalPlayerMatchingTime;
        }
    }

    /// <summary>
    /// Changing the level cap rebuilds every bucket, which drops all pooled groups. To keep
    /// _playersMap and the counts consistent with the empty buckets, it reconnects when at least
    /// Connected and otherwise resets.
    /// </summary>
    public int maxLevel {
        get { return _maxLevel; }
        set {
            if (value != _maxLevel) {
                _maxLevel = value;

                _groupsByLevel = new System.Collections.Generic.List<Group>[_maxLevel + 2];
                for (int i = 0; i < _groupsByLevel.Length; i++) {
                    _groupsByLevel[i] = new System.Collections.Generic.List<Group>();
                }

                if (_internalState >= InternalState.Connected) {
                    Reconnect();
                }
                else {
                    Reset();
                }
            }
        }
    }

    /// <summary>
    /// Sets this client's wait deadline. If not yet connected it connects first, and
    /// ConnectionFinished then starts matching because of _startMatchingOnConnected; otherwise
    /// matching starts at once.
    /// </summary>
    public void StartMatchmaking() {
        _maxLocalPlayerMatchingTime = UnityEngine.Time.time + _maxWaitTime;
        _startMatchingOnConnected = true;

        if (_internalState < InternalState.Connected) {
            Connect();
        }
        else {
            StartMatching();
        }
    }

    /// <summary>
    /// A null or empty scene list keeps the configured scenes. matchPrefab is always replaced, even
    /// by null, and with null OnMatchSceneLoaded creates no match object.
    /// </summary>
    public void StartMatchmaking(string roomName, string[] matchSceneNames, UnityEngine.GameObject matchPrefab) {
        if (matchSceneNames != null && matchSceneNames.Length > 0) _matchSceneNames = matchSceneNames;
        _matchPrefab = matchPrefab;

        _matchmakingRoomName = roomName;
        StartMatchmaking();
    }

    public void RemoteCallProcedure(PhotonPlayer player, string procedureName, ExitGames.Client.Photon.Hashtable parameters) {
    }

    public void RegisterProcedure(string procedureName, System.Action<ExitGames.Client.Photon.Hashtable> callback) {
    }

    public void RemoveProcedure(string procedureName) {
    }

    public int serverIndex {
        get {
            return _serverIndex;
        }
        set {
            _serverIndex = value;
        }
    }

    public float reconnectionOnFailInterval {
        get {
            return _reconnectionOnFailInterval;
        }
        set {
            _reconnectionOnFailInterval = value;
        }
    }

    public void Connect() {
        Connect(_matchmakingRoomName, _serverIndex);
    }

    public void Connect(string roomName) {
        Connect(roomName, _serverIndex);
    }

    public void Connect(int serverIndex) {
        Connect(_matchmakingRoomName, serverIndex);
    }

    /// <summary>
    /// Every Connect overload ends here. It arms the reconnect timer; an interval under 0.1 s is
    /// replaced by float.MaxValue, so shouldReconnect stays false. The network manager is
    /// initialised on first use, and the join result comes back in ConnectionFinished.
    /// </summary>
    public void Connect(string roomName, int serverIndex) {
        _matchmakingRoomName = roomName;
        _serverIndex = serverIndex;

        _internalState = InternalState.Connecting;
        matchmakerState = MatchmakerState.Connecting;

        if (_reconnectionInterval < 0.1f) _reconnectionInterval = float.MaxValue;
        _timeToReconnect = UnityEngine.Time.time + _reconnectionInterval;

        if (Game.Network.NetworkManager.instance == null) _networkManager.Init();

        Game.Network.NetworkManager.instance.JoinOrCreateRoom(serverIndex, roomName, -1, true, null, null, ConnectionFinished);
    }

    /// <summary>
    /// The this == null check is Unity's destroyed-object test, so a callback that arrives after
    /// destruction is ignored. On success it stores the server index actually used, then starts
    /// matching if that was requested or already under way, unless a match is already being
    /// entered. On failure it starts a single retry coroutine.
    /// </summary>
    void ConnectionFinished(Game.Network.NetworkManager.Result result) {
        if (this == null) return;

        if (result == Game.Network.NetworkManager.Result.Success) {
            _serverIndex = Game.Network.NetworkManager.instance.currentServerIndex;
            if (matchmakerState != MatchmakerState.GoingToMatch && (_startMatchingOnConnected || _internalState >= InternalState.Matching)) {
                StartMatching();
            }
            else if (_internalState < InternalState.Connected) {
                _internalState = InternalState.Connected;
                matchmakerState = MatchmakerState.Connected;
            }
        }
        else if (!_isReconnectionOnFailCoroutineRunning) {
            StartCoroutine(ReconnectionOnFailCoroutine());
        }
    }

    /// <summary>
    /// Unlike Disconnected, this leaves the public state Canceled rather than Disconnected, unless
    /// a match is already being entered.
    /// </summary>
    public void Cancel() {
        Reset();
        if (matchmakerState != MatchmakerState.GoingToMatch) {
            _matchId = null;
            _internalState = InternalState.Disconnected;
            matchmakerState = MatchmakerState.Canceled;
        }
        Game.Network.NetworkManager.instance.Disconnect(null);
    }

    public void Disconnect() {
        Disconnected();
        if (Game.Network.NetworkManager.instance != null) {
            Game.Network.NetworkManager.instance.Disconnect(null);
        }
    }

    public float reconnectionInterval {
        get {
            return _reconnectionInterval;
        }
        set {
            _reconnectionInterval = value;
        }
    }

    /// <summary>
    /// True once the time armed by Connect has passed. Only MatchPlayersCoroutine checks it, and
    /// only while matching.
    /// </summary>
    private bool shouldReconnect {
        get {
            return _timeToReconnect < UnityEngine.Time.time;
        }
    }

    /// <summary>
    /// Runs a full cycle: clears local state, leaves the network session, then joins the same room
    /// and server index again.
    /// </summary>
    void Reconnect() {
        Disconnected();
        Game.Network.NetworkManager.instance.Disconnect(null);
        Connect();
    }

    /// <summary>
    /// Retries every _reconnectionOnFailInterval seconds until PhotonNetwork reports the client in
    /// the matchmaking room. The flag stops ConnectionFinished from starting a second copy.
    /// </summary>
    System.Collections.IEnumerator ReconnectionOnFailCoroutine() {
        _isReconnectionOnFailCoroutineRunning = true;

        while (true) {
            yield return new UnityEngine.WaitForSeconds(_reconnectionOnFailInterval);

            if (PhotonNetwork.room != null && PhotonNetwork.room.name == _matchmakingRoomName) {
                break;
            }

            Reconnect();
        }

        _isReconnectionOnFailCoroutineRunning = false;
    }

    void OnLeftRoom() {
        Disconnected();
    }

    /// <summary>
    /// Shared by Disconnect, Reconnect and OnLeftRoom. A client already GoingToMatch keeps its
    /// state and match id, because GoToMatch itself calls PhotonNetwork.Disconnect on the way to
    /// the match.
    /// </summary>
    void Disconnected() {
        Reset();
        if (matchmakerState != MatchmakerState.GoingToMatch) {
            _matchId = null;
            _internalState = InternalState.Disconnected;
            matchmakerState = MatchmakerState.Disconnected;
        }
    }

    /// <summary>
    /// Adds each player only once, keyed by Photon ID. A player with a group id joins that party: a
    /// new party goes to the delayed bucket with a start time of now + _newGroupMatchingDelay. A
    /// player without a group id gets a solo group at their own level with start time 0, so it can
    /// be matched at once.
    /// </summary>
    void AddPlayer(PhotonPlayer player) {
        if (!_playersMap.ContainsKey(player.ID)) {
            Group group;
            object groupId = player.customProperties[_groupIdPropertyName];
            if (groupId != null) {
                if (!_groupsMap.TryGetValue(groupId, out group)) {
                    int level = _maxLevel + 1;
                    group = new Group(groupId, level, player, UnityEngine.Time.time + _newGroupMatchingDelay);
                    _groupsMap.Add(groupId, group);
                    _groupsByLevel[level].Add(group);
                }
                else {
                    // A party's level is its highest member level. For example, a level-3 group
                    // that gains a level-5 member moves from bucket 3 to bucket 5. While the party
                    // is still delayed (level _maxLevel + 1), the level is left for
                    // CheckDelayedGroups.
                    group.players.Add(player);
                    int oldLevel = group.level;
                    if (oldLevel <= _maxLevel) {
                        int playerLevel = GetPlayerLevel(player);
                        if (oldLevel < playerLevel) {
                            group.level = playerLevel;
                            _groupsByLevel[oldLevel].Remove(group);
                            _groupsByLevel[playerLevel].Add(group);
                        }
                    }
                }
            }
            else {
                int level = GetPlayerLevel(player);
                group = new Group(null, level, player, 0.0f);
                _groupsByLevel[level].Add(group);
            }

            _playersMap.Add(player.ID, group);
            unmatchedPlayerCount++;
        }
    }

    /// <summary>
    /// Removes a player from their group and fixes the counts. If the player's bit is set in
    /// matchedPlayersMask, the group's matched count drops; otherwise the pool's unmatched count
    /// drops. A group left empty is removed from its bucket and from _groupsMap.
    /// </summary>
    void RemovePlayer(PhotonPlayer player) {
        Group group;
        if (_playersMap.TryGetValue(player.ID, out group)) {
            _playersMap.Remove(player.ID);

            int playerIndex = group.players.IndexOf(player);
            if (playerIndex >= 0) {
                if ((group.matchedPlayersMask & (1UL << playerIndex)) != 0) {
                    group.matchedPlayerCount--;
                }
                else {
                    unmatchedPlayerCount--;
                }
                group.players.RemoveAt(playerIndex);
                if (group.players.Count == 0) {
                    group.matchedPlayersMask = 0;
                    group.confirmationMask = 0;
                    _groupsByLevel[group.level].Remove(group);
                    if (group.id != null) _groupsMap.Remove(group.id);
                }
                else {
                    // Bit i in both masks belongs to players[i], so after RemoveAt the bits above
                    // the removed index shift down by one. Example: mask 1011 (players 0, 1, 3),
                    // remove index 1. leftMask 0001 keeps bit 0, (mask >> 1) & rightMask gives
                    // 0100, and the result is 0101: old players 0 and 3, now at indices 0 and 2.
                    ulong leftMask = playerIndex == 0 ? 0UL : ulong.MaxValue >> (64 - playerIndex);
                    ulong rightMask = ulong.MaxValue << playerIndex;
                    group.matchedPlayersMask = (group.matchedPlayersMask & leftMask) | ((group.matchedPlayersMask >> 1) & rightMask);
                    group.confirmationMask = (group.confirmationMask & leftMask) | ((group.confirmationMask >> 1) & rightMask);
                }
            }
        }
    }

    /// <summary>
    /// Reads the level custom property. Anything that is not a boxed int counts as 0, and values
    /// are clamped; for example, 15 with _maxLevel 10 gives 10, and -2 gives 0.
    /// </summary>
    int GetPlayerLevel(PhotonPlayer player) {
        object level = player.customProperties[_levelPropertyName];
        if (!(level is int)) return 0;
        return UnityEngine.Mathf.Clamp((int)level, 0, _maxLevel);
    }

    public float newGroupMatchingDelay {
        get {
            return _newGroupMatchingDelay;
        }
        set {
            _newGroupMatchingDelay = value;
        }
    }

    /// <summary>
    /// Releases party groups whose delay has passed. Each goes to the bucket of its highest member
    /// level, recomputed from the players' current properties.
    /// </summary>
    void CheckDelayedGroups() {
        float now = UnityEngine.Time.time;

        System.Collections.Generic.List<Group> delayedGroups = _groupsByLevel[_maxLevel + 1];

        for (int i = 0; i < delayedGroups.Count; i++) {
            Group group = delayedGroups[i];
            if (group != null && group.startMatchingTime <= now) {
                int maxLevel = 0;
                System.Collections.Generic.List<PhotonPlayer> players = group.players;

                for (int j = 0; j < players.Count; j++) {
                    PhotonPlayer player = players[j];
                    if (player != null) {
                        int level = GetPlayerLevel(players[j]);
                        if (maxLevel < level) maxLevel = level;
                    }
                }

                group.level = maxLevel;
                delayedGroups.Remove(group);
                _groupsByLevel[maxLevel].Add(group);
            }
        }
    }

    /// <summary>
    /// One matchable unit: a solo player (null id) or a party sharing a group id, always matched
    /// whole. matchedPlayersMask and confirmationMask use bit i for players[i]. matchedPlayerCount
    /// becomes non-zero when a match takes the group and returns to zero only if a confirmation
    /// times out.
    /// </summary>
    class Group : System.IComparable<Group> {
        public Group(object id, int level, PhotonPlayer player, float startMatchingTime) {
            this.id = id;
            this.level = level;
            this.startMatchingTime = startMatchingTime;

            if (id == null) {
                players = new System.Collections.Generic.List<PhotonPlayer>(1);
            }
            else {
                players = new System.Collections.Generic.List<PhotonPlayer>();
            }
            players.Add(player);
        }

        public int level {
            get;
            set;
        }

        public System.Collections.Generic.List<PhotonPlayer> players {
            get;
            private set;
        }

        public object id {
            get;
            private set;
        }

        public int matchedPlayerCount {
            get;
            set;
        }

        public ulong matchedPlayersMask {
            get;
            set;
        }

        public ulong confirmationMask {
            get;
            set;
        }

        public int teamIndex {
            get;
            set;
        }

        public float startMatchingTime {
            get;
            private set;
        }

        /// <summary>
        /// Orders by level times matched player count, so Sort puts the weakest group first. For
        /// example, 2 players at level 3 (6) sort after 1 player at level 5 (5).
        /// </summary>
        public int CompareTo(Group otherGroup) {
            return (level * matchedPlayerCount) - (otherGroup.level * otherGroup.matchedPlayerCount);
        }
    }

    /// <summary>
    /// Photon callback. A departed player leaves the pool only once the client is at least
    /// Connected.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer player) {
        if (_internalState >= InternalState.Connected) {
            RemovePlayer(player);
        }
    }

    public float matchPlayersInterval {
        get {
            return _matchPlayersInterval;
        }
        set {
            if (_matchPlayersInterval != value) {
                _matchPlayersInterval = value;
                _matchPlayersIntervalInstruction = new UnityEngine.WaitForSeconds(_matchPlayersInterval);
            }
        }
    }

    public int minLevelRange {
        get {
            return _minLevelRange;
        }
        set {
            _minLevelRange = value;
        }
    }

    public int maxLevelRange {
        get {
            return _maxLevelRange;
        }
        set {
            _maxLevelRange = value;
        }
    }

    public int playerCountStep {
        get {
            return _playerCountStep;
        }
        set {
            _playerCountStep = value;
        }
    }

    public float maxWaitTime {
        get {
            return _maxWaitTime;
        }
        set {
            _maxWaitTime = value;
        }
    }

    /// <summary>
    /// Restarts the pool from empty and enters Matching. It then adds the local player unless
    /// _preventMatchSelf is set, and asks every other peer to add this player and reply.
    /// </summary>
    void StartMatching() {
        Reset();

        ResumeMatching();

        if (!_preventMatchSelf) {
            AddPlayer(PhotonNetwork.player);
        }
        _photonView.RPC("RemoteMatchingStarted", PhotonTargets.Others, true);
    }

    /// <summary>
    /// Handshake: a matching peer adds the sender. For a first announcement it replies with
    /// isNeedResponse false, so the sender adds this peer too without the reply being answered
    /// again. Peers that are not matching ignore the call.
    /// </summary>
    [UnityEngine.RPC]
    protected virtual void RemoteMatchingStarted(bool isNeedResponse, PhotonMessageInfo messageInfo) {
        if (_internalState == InternalState.Matching || _internalState == InternalState.WaitingMatchConfirmation) {
            PhotonPlayer player = messageInfo.sender;

            AddPlayer(player);

            if (isNeedResponse) {
                _photonView.RPC("RemoteMatchingStarted", messageInfo.sender, false);
            }
        }
    }

    /// <summary>
    /// MatchPlayersCoroutine exits whenever the state leaves Matching, so this restarts it after a
    /// confirmation round or a new start.
    /// </summary>
    void ResumeMatching() {
        _internalState = InternalState.Matching;
        matchmakerState = MatchmakerState.Matching;

        if (!_isMatchPlayersCoroutineRunning) StartCoroutine(MatchPlayersCoroutine());
    }

    /// <summary>
    /// Each cycle waits _matchPlayersInterval, or only one frame (yield null) once this client is
    /// past its deadline and enough players are unmatched. Matching runs on the master client, or
    /// on any client past its own deadline. The loop ends when a match moves the state out of
    /// Matching, when the state changed during the wait, or after it starts a reconnect.
    /// </summary>
    System.Collections.IEnumerator MatchPlayersCoroutine() {
        _isMatchPlayersCoroutineRunning = true;

        while (true) {
            UnityEngine.YieldInstruction matchPlayersIntervalInstruction = _matchPlayersIntervalInstruction;

            if (maxLocalPlayerMatchingTime <= UnityEngine.Time.time && _minPlayerCount <= _unmatchedPlayerCount) {
                matchPlayersIntervalInstruction = null;
            }

            yield return matchPlayersIntervalInstruction;

            if (_internalState == InternalState.Matching) {
                if (PhotonNetwork.isMasterClient || _maxLocalPlayerMatchingTime < UnityEngine.Time.time) {
                    CheckDelayedGroups();

                    MatchPlayers();

                    if (_internalState != InternalState.Matching) break;
                }

                if (shouldReconnect) {
                    Reconnect();
                    break;
                }
            }
            else {
                break;
            }
        }

        _isMatchPlayersCoroutineRunning = false;
    }

    /// <summary>
    /// Before the deadline, only a full-size match in the narrowest level window is tried. After
    /// it, windows widen from _minLevelRange to _maxLevelRange, and each tries player counts from
    /// large to small.
    /// </summary>
    void MatchPlayers() {
        if (UnityEngine.Time.time < maxLocalPlayerMatchingTime) {
            MatchPlayers(_minLevelRange, _maxPlayerCount);
        }
        else {
            int levelRange;
            for (levelRange = _minLevelRange; levelRange <= _maxLevelRange; levelRange++) {
                if (MatchPlayers(levelRange)) return;
            }
            
            // After the loop, levelRange is _maxLevelRange + 1. For example, with _maxLevelRange 3
            // and _maxLevel 10, a last try uses a window of 10, covering levels 0 to 10.
            if (levelRange < _maxLevel) MatchPlayers(_maxLevel);
        }
    }

    bool MatchPlayers(int levelRange) {
        for (int requiredPlayerCount = _maxPlayerCount; minPlayerCount <= requiredPlayerCount; requiredPlayerCount -= _playerCountStep) {
            if (MatchPlayers(levelRange, requiredPlayerCount)) return true;
        }
        return false;
    }

    /// <summary>
    /// Slides a window [minLevel, minLevel + levelRange] upward from level 0. Within a window it
    /// scans the buckets from low to high, greedily taking free groups that still fit. When the
    /// total equals requiredPlayerCount with at least _minGroupCount groups, the match is made.
    /// Example: required 4, with groups of 3 and 2 at level 2 and a group of 1 at level 3. The scan
    /// takes 3, skips 2 (since 5 &gt; 4), then takes 1.
    /// </summary>
    bool MatchPlayers(int levelRange, int requiredPlayerCount) {
        for (int minLevel = 0; ; minLevel++) {
            int maxLevel = minLevel + levelRange;
            if (_maxLevel < maxLevel) {
                break;
            }

            for (int level = minLevel, groupCount = 0, playerCount = 0; ; ) {
                System.Collections.Generic.List<Group> groups = _groupsByLevel[level];

                for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++) {
                    Group group = groups[groupIndex];
                    if (group.matchedPlayerCount != 0) {
                        continue;
                    }

                    int tempPlayerCount = playerCount + group.players.Count;
                    if (requiredPlayerCount < tempPlayerCount) {
                        continue;
                    }

                    groupCount++;
                    playerCount = tempPlayerCount;
                    // The marking pass repeats the scan from minLevel with the same order and fit
                    // rule, so it takes the same groups. This time it sets masks and counts and
                    // removes those players from unmatchedPlayerCount.
                    if (requiredPlayerCount == playerCount && _minGroupCount <= groupCount) {
                        _matchId = GenMatchId();

                        _matchedGroups.Clear();

                        playerCount = 0;
                        for (;;) {
                            groups = _groupsByLevel[minLevel];
                            for (int i = 0; i < groups.Count; i++) {
                                group = groups[i];
                                if (group.matchedPlayerCount != 0) {
                                    continue;
                                }

                                System.Collections.Generic.List<PhotonPlayer> players = group.players;
                                int groupMatchedPlayerCount = players.Count;
                                tempPlayerCount = playerCount + groupMatchedPlayerCount;
                                if (requiredPlayerCount < tempPlayerCount) {
                                    continue;
                                }

                                group.confirmationMask = (ulong)0;
                                // Sets bits 0..n-1 so every member counts as matched; for example,
                                // 3 players give 0b111.
                                group.matchedPlayersMask = ulong.MaxValue >> (64 - groupMatchedPlayerCount);
                                group.matchedPlayerCount = groupMatchedPlayerCount;
                                playerCount = tempPlayerCount;
                                unmatchedPlayerCount -= groupMatchedPlayerCount;

                                _matchedGroups.Add(group);
                                if (requiredPlayerCount == playerCount) {
                                    _matchedPlayerCount = playerCount;
                                    // Confirmation is requested only by the master client, before
                                    // its own deadline, and with a timeout above 0.01 s. Otherwise
                                    // the match is sent at once.
                                    if (UnityEngine.Time.time < maxLocalPlayerMatchingTime && PhotonNetwork.isMasterClient && 0.01f < _matchedConfirmationTimeout) {
                                        _unconfirmedPlayerCount = playerCount;
                                        StartWaitingConfirmation();
                                    }
                                    else {
                                        _unconfirmedPlayerCount = 0;
                                        SendMatchedGroupsToMatch();
                                    }
                                    return true;
                                }
                            }

                            minLevel++;
                        }
                    }
                }

                int temp = level + 1;
                level = temp;
                if (temp > maxLevel) {
                    break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Joins the Photon server time in milliseconds with a new GUID, so each generated id is
    /// distinct.
    /// </summary>
    string GenMatchId() {
        return string.Format("{0}{1}", PhotonNetwork.networkingPeer.ServerTimeInMilliSeconds, System.Guid.NewGuid());
    }

    /// <summary>
    /// options is either NeedConfirmationRemoteMatchOption, asking for a confirmation, or a team
    /// index. A confirmation is answered only to the master client, or to any sender when
    /// _preventMatchSelf is set. An offer from the master is followed at once; an offer from
    /// another peer starts a 3 s delay. During that delay a master offer takes over, while another
    /// peer's offer replaces the held one only if none is held or its id sorts earlier by
    /// string.Compare.
    /// </summary>
    [UnityEngine.RPC]
    protected virtual void RemoteMatchPlayer(string matchId, int options, PhotonMessageInfo messageInfo) {
        if (options == NeedConfirmationRemoteMatchOption) {
            if (messageInfo.sender == PhotonNetwork.masterClient || _preventMatchSelf) {
                _photonView.RPC("RemotePlayerConfirm", messageInfo.sender, matchId);
            }
        }
        else if (!_preventMatchSelf) {
            if (matchmakerState != MatchmakerState.GoingToMatch) {
                if (messageInfo.sender.isMasterClient) {
                    GoToMatch(matchId, options);
                }
                else {
                    StartCoroutine(DelayedGoToMatchCoroutine(matchId, options));
                }
            }
            else if (_internalState == InternalState.DelayedGoingToMatch) {
                if (messageInfo.sender.isMasterClient) {
                    GoToMatch(matchId, options);
                }
                else if (string.IsNullOrEmpty(_matchId) || string.Compare(matchId, _matchId) < 0) {
                    _matchId = matchId;
                    _teamIndex = options;
                }
            }
        }
    }

    public float matchedConfirmationTimeout {
        get {
            return _matchedConfirmationTimeout;
        }
        set {
            _matchedConfirmationTimeout = value;
        }
    }

    /// <summary>
    /// Asks each matched player for a confirmation by RPC and starts the timeout. The state change
    /// also makes MatchPlayersCoroutine exit right after the current MatchPlayers call.
    /// </summary>
    void StartWaitingConfirmation() {
        _internalState = InternalState.WaitingMatchConfirmation;
        _maxMatchedConfirmationTime = UnityEngine.Time.time + _matchedConfirmationTimeout;
        for (int groupIndex = 0; groupIndex < _matchedGroups.Count; groupIndex++) {
            Group group = _matchedGroups[groupIndex];
            if (group != null) {
                System.Collections.Generic.List<PhotonPlayer> players = group.players;
                for (int playerIndex = 0; playerIndex < players.Count; playerIndex++) {
                    if (((1UL << playerIndex) & group.matchedPlayersMask) != 0) {
                        PhotonPlayer player = players[playerIndex];
                        if (player != null) {
                            _photonView.RPC("RemoteMatchPlayer", player, _matchId, NeedConfirmationRemoteMatchOption);
                        }
                    }
                }
            }
        }

        StartCoroutine(ConfirmationWaitingCoroutine());
    }

    /// <summary>
    /// Waits until just past the deadline (remaining time + 0.1 s) and waits again if woken early.
    /// It does nothing if the confirmation round has already ended. On timeout, every matched group
    /// goes back to the pool, its players are added back to unmatchedPlayerCount, and matching
    /// resumes.
    /// </summary>
    System.Collections.IEnumerator ConfirmationWaitingCoroutine() {
        while (true) {
            yield return new UnityEngine.WaitForSeconds(_maxMatchedConfirmationTime - UnityEngine.Time.time + 0.1f);

            if (_internalState != InternalState.WaitingMatchConfirmation) {
                break;
            }

            if (_maxMatchedConfirmationTime <= UnityEngine.Time.time) {
                for (int groupIndex = 0; groupIndex < _matchedGroups.Count; groupIndex++) {
                    Group group = _matchedGroups[groupIndex];
                    if (group != null) {
                        unmatchedPlayerCount += group.matchedPlayerCount;
                        group.matchedPlayerCount = 0;
                        group.matchedPlayersMask = (ulong)0;
                        group.confirmationMask = (ulong)0;
                    }
                }
                _matchedGroups.Clear();
                _matchedPlayerCount = 0;
                _unconfirmedPlayerCount = 0;
                ResumeMatching();
                break;
            }
        }
    }

    /// <summary>
    /// Counts a confirmation only while waiting, only for the current match id, only from a pooled
    /// player, and only once per player via confirmationMask, so repeated replies cannot end the
    /// wait early.
    /// </summary>
    [UnityEngine.RPC]
    protected virtual void RemotePlayerConfirm(string matchId, PhotonMessageInfo messageInfo) {
        Group group;
        if (_internalState == InternalState.WaitingMatchConfirmation
            && matchId == _matchId
            && _playersMap.TryGetValue(messageInfo.sender.ID, out group)
        ) {
            int playerIndex = group.players.IndexOf(messageInfo.sender);
            if (playerIndex >= 0) {
                ulong playerMask = 1UL << playerIndex;
                if ((group.confirmationMask & playerMask) == 0) {
                    group.confirmationMask |= playerMask;
                    if ((_unconfirmedPlayerCount -= 1) <= 0) {
                        SendMatchedGroupsToMatch();
                    }
                }
            }
        }
    }

    public string[] matchSceneNames {
        get {
            return _matchSceneNames;
        }
        set {
            _matchSceneNames = value;
        }
    }

    /// <summary>
    /// Splits the matched groups into teams, then sends each matched remote player the match id and
    /// team index. The local player goes through LocalGoToMatchCoroutine instead. Sent groups keep
    /// a non-zero matchedPlayerCount, so they are never offered again.
    /// </summary>
    void SendMatchedGroupsToMatch() {
        if (0 < _matchedGroups.Count) {
            AssignTeamsToMatchedGroups();

            for (int groupIndex = 0; groupIndex < _matchedGroups.Count; groupIndex++) {
                Group group = _matchedGroups[groupIndex];
                if (group != null) {
                    System.Collections.Generic.List<PhotonPlayer> players = group.players;
                    for (int playerIndex = 0; playerIndex < players.Count; playerIndex++) {
                        if (((1UL << playerIndex) & group.matchedPlayersMask) != 0) {
                            PhotonPlayer player = players[playerIndex];
                            if (player != null) {
                                if (!player.isLocal) {
                                    _photonView.RPC("RemoteMatchPlayer", player, _matchId, group.teamIndex);
                                }
                                else if (matchmakerState != MatchmakerState.GoingToMatch) {
                                    StartCoroutine(LocalGoToMatchCoroutine(group.teamIndex));
                                }
                            }
                        }
                    }
                }
            }
            _matchedGroups.Clear();
        }

        _matchedPlayerCount = 0;
        _unconfirmedPlayerCount = 0;

        // StartCoroutine runs LocalGoToMatchCoroutine up to its first yield at once. So if the
        // local player was matched, the state is already GoingToMatch or DelayedGoingToMatch here
        // and matching does not resume.
        if (_internalState == InternalState.WaitingMatchConfirmation) {
            ResumeMatching();
        }
    }

    /// <summary>
    /// Sorts groups by strength, then balances them into two teams of at most ceil(matched / 2)
    /// players; for example, 5 players give a cap of 3.
    /// </summary>
    void AssignTeamsToMatchedGroups() {
        _matchedGroups.Sort();
        RecursiveAssignTeam(0, 0, 0, 0, 0, UnityEngine.Mathf.CeilToInt(_matchedPlayerCount / 2f));
    }

    /// <summary>
    /// Assigns teams by backtracking in list order. A group goes to team 0 if it fits there and
    /// team 0's strength (players × level) is not above team 1's, or if team 1 has no room for it.
    /// Otherwise, or if that branch fails later, it tries team 1. Example with sorted C(1×2),
    /// A(1×5), B(2×3) and cap 2: C to 0, A to 1, B fits nowhere. C to 1, A to 0, B fits nowhere. A
    /// to 1, then B to 0, giving strengths 6 and 7.
    /// </summary>
    bool RecursiveAssignTeam(int groupIndex, int redTeamSize, int redTeamStrength, int blueTeamSize, int blueTeamStrength, int maxTeamSize) {
        Group group = _matchedGroups[groupIndex];

        if (redTeamSize + group.matchedPlayerCount <= maxTeamSize && (redTeamStrength <= blueTeamStrength || maxTeamSize < blueTeamSize + group.matchedPlayerCount)) {
            group.teamIndex = 0;

            int nextGroupIndex = groupIndex + 1;
            if (_matchedGroups.Count <= nextGroupIndex || RecursiveAssignTeam(nextGroupIndex, redTeamSize + group.matchedPlayerCount, redTeamStrength + group.matchedPlayerCount * group.level, blueTeamSize, blueTeamStrength, maxTeamSize)) {
                return true;
            }
        }

        if (blueTeamSize + group.matchedPlayerCount <= maxTeamSize) {
            group.teamIndex = 1;

            int nextGroupIndex = groupIndex + 1;
            if (_matchedGroups.Count <= nextGroupIndex || RecursiveAssignTeam(nextGroupIndex, redTeamSize, redTeamStrength, blueTeamSize + group.matchedPlayerCount, blueTeamStrength + group.matchedPlayerCount * group.level, maxTeamSize)) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Local entry into a match chosen on this client. The master waits 1 s in GoingToMatch. Other
    /// clients wait 3 s in DelayedGoingToMatch, during which RemoteMatchPlayer can replace the
    /// match id or go straight to a master's match. The coroutine proceeds only if the state is
    /// unchanged after the wait.
    /// </summary>
    System.Collections.IEnumerator LocalGoToMatchCoroutine(int teamIndex) {
        if (_preventMatchSelf) {
            yield break;
        }

        _teamIndex = teamIndex;

        float delay;
        if (PhotonNetwork.isMasterClient) {
            delay = 1.0f;
            _internalState = InternalState.GoingToMatch;
        }
        else {
            delay = 3.0f;
            _internalState = InternalState.DelayedGoingToMatch;
        }
        matchmakerState = MatchmakerState.GoingToMatch;
        InternalState waitingState = _internalState;

        yield return new UnityEngine.WaitForSeconds(delay);
        if (_internalState == waitingState) {
            GoToMatch(_matchId, _teamIndex);
        }
    }

    /// <summary>
    /// Starts the 3 s delayed entry for an offer from a non-master peer. The match id and team may
    /// be replaced during the wait, and the values stored at the end are the ones used.
    /// </summary>
    System.Collections.IEnumerator DelayedGoToMatchCoroutine(string matchId, int teamIndex) {
        _matchId = matchId;
        _teamIndex = teamIndex;
        _internalState = InternalState.DelayedGoingToMatch;
        matchmakerState = MatchmakerState.GoingToMatch;

        yield return new UnityEngine.WaitForSeconds(3.0f);

        if (_internalState == InternalState.DelayedGoingToMatch) {
            GoToMatch(_matchId, _teamIndex);
        }
    }

    /// <summary>
    /// Leaves Photon and loads a match scene chosen from the match id's hash. For example, (hash
    /// &amp; 0xff) = 200 with 3 scenes picks index 2.
    /// </summary>
    protected virtual void GoToMatch(string matchId, int teamIndex) {
        _matchId = matchId;
        _teamIndex = teamIndex;
        _internalState = InternalState.GoingToMatch;
        matchmakerState = MatchmakerState.GoingToMatch;

        PhotonNetwork.Disconnect();

        Game.Level.LevelController.instance.LoadSceneImmediate(_matchSceneNames[(matchId.GetHashCode() & 0xff) % _matchSceneNames.Length], -1, OnMatchSceneLoaded);
    }

    /// <summary>
    /// Creates the match object from _matchPrefab and passes it the match id and server index, plus
    /// the team when _teamIndex is 0 or more. Clearing the prefab and id afterwards makes a later
    /// scene load create nothing.
    /// </summary>
    void OnMatchSceneLoaded() {
        if (_matchPrefab != null) {
            Game.Match.INetworkMatch match = Game.Common.Iface.FindIface<Game.Match.INetworkMatch>(UnityEngine.Object.Instantiate<UnityEngine.GameObject>(_matchPrefab));
            match.matchId = _matchId;
            match.serverIndex = _serverIndex;
            if (0 <= _teamIndex) {
                Game.Match.ITeamMatch teamMatch = match as Game.Match.ITeamMatch;
                if (teamMatch != null) {
                    teamMatch.team = Game.Team.TeamManager.GetTeamWithIndex(_teamIndex);
                }
            }

            _matchPrefab = null;
            _matchId = null;
        }
    }

    /// <summary>
    /// Declaration order matters: checks such as _internalState &gt;= Connected treat every later
    /// state as connected.
    /// </summary>
    enum InternalState {
        Disconnected,
        Connecting,
        Connected,
        Matching,
        WaitingMatchConfirmation,
        DelayedGoingToMatch,
        GoingToMatch,
        Canceled,
    }

    /// <summary>
    /// Set in the inspector. Start connects, starts matchmaking, or does nothing for None.
    /// </summary>
    enum OnStartAction {
        None,
        Connect,
        StartMatchmaking,
    }
}
