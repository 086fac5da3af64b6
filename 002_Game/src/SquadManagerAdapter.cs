/*
 * Exposes an ISquadManagerV2 through the older ISquadManager interface. Init creates a squad when
 * Player.squadId is empty, making the player leader, or otherwise joins the stored squad, and it
 * starts a Photon connection drop checker. V2 squad events are hooked only in the join callback.
 * Squad updates rebuild SquadPlayers from member and leader slots and raise the list and count
 * events, while leader start/end matching drives the matchmaker. StopSquadCreation undoes Init and
 * returns at once when not initialised, so repeat calls do nothing.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using GameUI;
using Game.Core;
using Game.Localization;

public class SquadManagerAdapter : ISquadManager
{
    /// <summary>
    /// Set by Init and cleared at the start of StopSquadCreation, so a nested call, for example
    /// from an error popup callback, returns early.
    /// </summary>
    private bool inited = false;
    
    /// <summary>
    /// Events start with empty delegates so they can be raised without null checks.
    /// </summary>
    public event System.Action onSquadPlayersListChanged = () => { };

    public event System.Action onLeave = () => { };

    public event System.Action onInvitedPlayersCountChanged = () => { };

    private PhotonConnectionDropChecker _photonCustomDropChecker;

    public event System.Action OnLeaderLeftTheSquad = () => { };

    public SquadManagerAdapter(ISquadManagerV2 squadManager)
    {
        adaptee = squadManager;
        SquadPlayers = new Dictionary<string, SquadPlayer>();
    }

    public int InvitedPlayersCount {
        get { return adaptee.Squad.SquadCount; }
    }

    public Dictionary<string, SquadPlayer> SquadPlayers { get; private set; }
    
    /// <summary>
    /// Create squad and register callbacks to manipulate its members
    /// </summary>
    public void Init()
    {
        inited = true;

        // An empty squadId means there is no squad to rejoin: the player becomes leader, the
        // server index resets to -1, and a new squad is created.
        if (string.IsNullOrEmpty(Player.squadId))
        {
            Player.isSquadLeader = true;
            Player.squadServerIndex = -1;

            // The returned Holder is kept so StopSquadCreation can release the pending request.
            joinSquad = adaptee.Create(OnJoinedSquad, OnFailedJoinSquad);
        }
        else
        {
            joinSquad = adaptee.Join(Player.squadId, OnJoinedSquad, OnFailedJoinSquad);
        }
        
        // Empty until the join succeeds. StopSquadCreation compares it with Player.squadId so it
        // clears only the ID this adapter joined.
        _renderedSquadId = string.Empty;

        // Drop detection runs from Init until matching starts or creation stops. A drop shows an
        // error popup whose callback is StopSquadCreation.
        _photonCustomDropChecker = new PhotonConnectionDropChecker(PhotonNetwork.networkingPeer);
        _photonCustomDropChecker.OnConnectionDropDetected += OnDisconnectFromPhoton;
        _photonCustomDropChecker.StartDropDetection();
    }

    private void OnReceiveKick()
    {
        onLeave();
    }

    private void OnJoinedSquad()
    {
        // Event handlers attach only after a successful join; StopSquadCreation detaches them
        // whether or not a squad still exists.
        Player.squadId = adaptee.Squad.SquadID;
        
        adaptee.OnSquadLeaderStartMatching += OnStartMatching;
        adaptee.OnSquadLeaderEndMatching += OnEndMatching;
        adaptee.OnSquadUpdated += onSquadUpdated;
        adaptee.OnReceiveKick += OnReceiveKick;

        _renderedSquadId = Player.squadId;
    }

    private void OnFailedJoinSquad(int status, ResponseError code, ErrorMessage message)
    {
        TryToHandleError(status, code, message);
    }

    /// <summary>
    /// Drop detection stops before the garage and matchmaking level are refreshed and the
    /// matchmaker starts.
    /// </summary>
    private void OnStartMatching()
    {
        if (_photonCustomDropChecker != null)
        {
            _photonCustomDropChecker.StopDropDetection();
            _photonCustomDropChecker = null;
        }

        Player.garage.UpdateAvailableMechs();
        
        Player.UpdatePlayerMatchmakingLevel();

        MatchMakingController.Matchmaker.StartMatchmaking();
    }

    private void OnEndMatching()
    {
        MatchMakingController.Matchmaker.Cancel();
    }

    public void StopSquadCreation()
    {
        if (!inited)
        {
            return;
        }

        inited = false;

        // Matchmaking is cancelled before the events are unhooked and the squad is left.
        MatchMakingController.Matchmaker.Cancel();

        adaptee.OnSquadLeaderStartMatching -= OnStartMatching;
        adaptee.OnSquadLeaderEndMatching -= OnEndMatching;
        adaptee.OnSquadUpdated -= onSquadUpdated;
        adaptee.OnReceiveKick -= OnReceiveKick;

        if (adaptee.Squad != null)
        {
            adaptee.Leave();
        }

        // For example, with squad "A" joined and Player.squadId still "A", the ID is kept while
        // the matchmaker state is GoingToMatch, but the server index still resets to -1.
        if (_renderedSquadId.Equals(Player.squadId))
        {
            if (MatchMakingController.Matchmaker.State != MatchmakerState.GoingToMatch)
            {
                Player.squadId = null;
            }

            Player.squadServerIndex = -1;
        }

        Player.isSquadLeader = false;

        if (_photonCustomDropChecker != null)
        {
            _photonCustomDropChecker.StopDropDetection();
            _photonCustomDropChecker = null;
        }

        Holder.SafeRelease(ref joinSquad);
        Holder.SafeRelease(ref kick);
        Holder.SafeRelease(ref startMatching);
    }

    /// <summary>
    /// Returns true whatever happens; failures arrive later through TryToHandleError.
    /// </summary>
    public bool StartMatchmaking()
    {
        startMatching = adaptee.Squad.StartMatching(null, TryToHandleError);
        
        return true;
    }

    public void KickPlayer(string playerId)
    {
        kick = adaptee.Squad.Kick(playerId, null, TryToHandleError);
    }

    public void InviteFriend(BaseSquadListElement element)
    {
        // On success the count and list events fire right away, before the next squad update
        // rebuilds SquadPlayers.
        adaptee.Invite(element.PlayerId, element.ElementType, SendEventsOnSquadChange, TryToHandleError);
    }

    /// <summary>
    /// A null squad or a zero SquadCount is treated as leaving. Otherwise SquadPlayers is rebuilt
    /// from leader and member slots only, keyed by player ID, and the leader flag is recomputed on
    /// each update.
    /// </summary>
    private void onSquadUpdated()
    {
        if (adaptee.Squad == null || adaptee.Squad.SquadCount == 0)
        {
            onLeave();
            return;
        }

        SquadPlayers.Clear();

        foreach (var item in adaptee.Squad.SquadSlots)
        {
            if (item.Type == SquadSlot.SlotType.OfflineMember || item.Type == SquadSlot.SlotType.OnlineMember ||
                item.Type == SquadSlot.SlotType.Leader)
            {
                SquadPlayers.Add(item.PlayerProfile.Player.Id, new SquadPlayer(item));
            }
        }

        Player.isSquadLeader = adaptee.Squad.IsLeader(Player.id);

        SendEventsOnSquadChange();
    }

    private void SendEventsOnSquadChange()
    {
        onInvitedPlayersCountChanged();
        onSquadPlayersListChanged();
    }

    /// <summary>
    /// Ignored when the player has no squad ID.
    /// </summary>
    private void OnDisconnectFromPhoton()
    {
        if (Player.squadId == null)
        {
            return;
        }

        ErrorPopup.Create(Localization.GetText("Loading error", false), StopSquadCreation, string.Empty);
    }

    /// <summary>
    /// Known codes map to SquadErrors names, so the popup key is "squad/" plus that name; for
    /// example, squad_in_battle gives "squad/squad_in_battle". Unmapped codes fall back to
    /// "squad/error_unknown". The account-in-use popup gets StopSquadCreation as its callback
    /// instead.
    /// </summary>
    private void TryToHandleError(int status, ResponseError code, ErrorMessage message)
    {
        SquadErrors squadError = SquadErrors.error_unknown;

        switch (code)
        {
            case ResponseError.squad_has_no_free_slots:
                squadError = SquadErrors.squad_has_no_free_slots;
                break;
            case ResponseError.squad_must_have_leader:
                squadError = SquadErrors.squad_must_have_leader;
                break;
            case ResponseError.player_is_not_squad_member:
                squadError = SquadErrors.player_is_not_squad_member;
                break;
            case ResponseError.squad_in_battle:
                squadError = SquadErrors.squad_in_battle;
                break;
            case ResponseError.squad_member_is_offline:
                squadError = SquadErrors.squad_member_is_offline;
                break;
            case ResponseError.squad_has_not_enough_members:
                squadError = SquadErrors.squad_has_not_enough_members;
                break;
            case ResponseError.player_is_not_squad_leader:
                squadError = SquadErrors.player_is_not_squad_leader;
                break;
            case ResponseError.player_already_bound_to_another_session:
                ErrorPopup.Create(Localization.GetText("Account is used on another device"), StopSquadCreation, string.Empty);
                return;
        }

        ErrorPopup.Create(Localization.GetText("squad/" + squadError.ToString(), false), null, string.Empty);
    }

    #region **** members ****

    /// <summary>
    /// Squad ID set on a successful join, used to tell whether Player.squadId still belongs to this
    /// adapter.
    /// </summary>
    private string _renderedSquadId;

    /// <summary>
    /// Holders for requests in flight, released together in StopSquadCreation.
    /// </summary>
    private Game.Core.Holder joinSquad;
    private Game.Core.Holder startMatching;
    private Game.Core.Holder kick;

    #endregion

    #region **** nested ****

    /// <summary>
    /// Member names double as localization key suffixes after "squad/", so renaming one changes the
    /// text key.
    /// </summary>
    private enum SquadErrors
    {
        error_unknown,
        squad_has_no_free_slots,
        squad_must_have_leader,
        player_is_not_squad_member,
        player_is_not_squad_leader,
        squad_in_battle,
        squad_member_is_offline,
        squad_has_not_enough_members
    }

    #endregion

    private ISquadManagerV2 adaptee;
}
