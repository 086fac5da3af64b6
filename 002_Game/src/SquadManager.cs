/*
 * Keeps the player's current squad and routes every change to it through ResetSquadInstance, which
 * updates the Photon player's squadId property, posts a SquadInstanceChangedMessage, unlocks or
 * locks the master server and stores the squad id in PlayerPrefs. Create, Join and the rejoin
 * calls go through the squad API built in Begin, so Begin must run before them; their success
 * paths wrap the server state in a SquadV2 via JoinSquadSuccess. Squad events come in through the
 * ISquadEventsListener methods and are re-raised as C# events or drive screen switches and match
 * loading. PlayerPrefs hold the last squad id, its change time and a per-squad last game id, which
 * RejoinAfterReboot and RejoinAfterBattle read to restore the player after a restart or a battle.
 */
using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Api.V1.Squads2;
using BattleMechs.Client.Message;
using ChatHelper;
using Core.Tutorial;
using Game.Core;
using Game.Mail;
using Game.Network;
using Game.Team;
using Pathfinding.Serialization.JsonFx;
using Solvovel.App.Utils;
using Solvovel.Json.Deserializer;
using Scripts.Logic.Renderer.Scene_objects;
using Scripts.Utils;
using Scripts.Utils.ExitGames.Client.Photon.Extended;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class SquadManager : Service, ISquadManager, ISquadEventsListener, IMailSubscriber<SquadLeaveMessage>
{
    private Holder _holder;
    private SquadResourcesV2 _squadAPI;
    private ISquad _squad;
    /// <summary>
    /// Set only by ReceiveKick; holds a localization key rather than display text.
    /// </summary>
    private string _reasonOfDisband;

    /// <summary>
    /// Public so SquadRejoinableStrategy can read the saved change time under the same key.
    /// </summary>
    public const string _lastSquadIdKey = "SquadId";
    public const string _lastSquadTimeKey = "SquadChangeTime";
    /// <summary>
    /// Only a prefix: the real key is this plus a squad id, so each squad keeps its own last game
    /// id, e.g. squad "abc" uses "LastSquadGameIdabc".
    /// </summary>
    public const string _lastGameIdKey = "LastSquadGameId";

    /// <summary>
    /// Every event starts with an empty handler so it can be raised without a null check even when
    /// nobody subscribed.
    /// </summary>
    public event Action OnSquadUpdated = () => { };
    public event Action OnReceiveKick = () => { };
    public event Action OnSquadLeaderEndMatching = () => { };
    public event Action OnSquadLeaderStartMatching = () => { };
    public event Action<bool> OnPlayerLeadershipStatusChanged = a => { };
    /// <summary>
    /// The argument is whether leadership changed between the old and new instance, not the new
    /// leadership status.
    /// </summary>
    public event Action<bool> OnSquadIdChanged = a => { };

    public SquadManager()
    {
    }

    public ISquad Squad
    {
        get { return _squad; }
        // Passes the current instance as the old one, so assigning the property runs the full
        // swap, and assigning null clears the squad and deletes its PlayerPrefs.
        set { ResetSquadInstance(value, _squad); }
    }

    /// <summary>
    /// savePrefs only matters when the new instance is null: true keeps the stored squad id and
    /// game id so a later RejoinAfterReboot can use them; End is the only caller that passes true.
    /// </summary>
    private void ResetSquadInstance(ISquad newSquadInstance, ISquad oldSquadInstance, bool savePrefs = false)
    {
        // Reads _squad before it is overwritten, so the server lock taken for the previous squad
        // is released before a new one may be taken below.
        if (_squad != null)
            ApplicationContext.MasterServerManager.UnlockCurrentServer();
        _squad = newSquadInstance;
        ExitGames.Client.Photon.Hashtable hashtable = new ExitGames.Client.Photon.Hashtable();
        // A null value clears the squadId property for other Photon players when the squad is
        // dropped.
        hashtable.Add("squadId", newSquadInstance != null ? newSquadInstance.SquadID : null);
        PhotonNetwork.SetPlayerCustomProperties(hashtable);
        MailMessenger.AddMessageToInbox(new SquadInstanceChangedMessage());

        // HasActiveSquad reads the static PlayerContext.SquadManager after _squad was replaced, so
        // when that is this manager the check concerns the new instance and guarantees it is
        // non-null for the comparisons below.
        if (HasActiveSquad && oldSquadInstance != null)
        {
            // Example: the player led the old squad but not the new one, so true != false gives
            // true and both events below can fire.
            var leadershipStatusWasChanged = !newSquadInstance.IsLeader(Player.id).Equals(oldSquadInstance.IsLeader(Player.id));
            if (!newSquadInstance.SquadID.Equals(oldSquadInstance.SquadID))
                OnSquadIdChanged(leadershipStatusWasChanged);

            if (leadershipStatusWasChanged)
                OnPlayerLeadershipStatusChanged(newSquadInstance.IsLeader(Player.id));
        }

        if (newSquadInstance != null)
        {
            // The new instance is initialized before the server is locked and its id saved, and
            // the old one is unsubscribed only after that, at the end.
            newSquadInstance.Initialize();

            ApplicationContext.MasterServerManager.LockCurrentServer();
            PlayerPrefs.SetString(_lastSquadIdKey, newSquadInstance.SquadID);
        }
        else
        {
            // Leaving or being cleared normally wipes the saved squad data; End keeps it.
            if (!savePrefs)
                DeletePlayerPrefs();
        }

        if (oldSquadInstance != null)
        {
            oldSquadInstance.Unsubscribe();
        }
    }

    /// <summary>
    /// True only when a manager exists, it has a squad instance and that squad's id is non-empty.
    /// </summary>
    public static bool HasActiveSquad
    {
        get
        {
            return PlayerContext.SquadManager != null &&
                PlayerContext.SquadManager.Squad != null &&
                !string.IsNullOrEmpty(PlayerContext.SquadManager.Squad.SquadID);
        }
    }

    public string ReasonOfDisband
    {
        get { return _reasonOfDisband; }
        private set { _reasonOfDisband = value; }
    }

    public override void Begin()
    {
        _squadAPI = new SquadResourcesV2();
        // The squad API must exist before any request method is called, since they all use
        // _squadAPI.
        MailMessenger.Subscribe(this);
    }

    public override void End()
    {
        // Clears the squad but keeps PlayerPrefs, so the next start can attempt RejoinAfterReboot.
        ResetSquadInstance(null, _squad, true);

        Holder.SafeRelease(ref _holder);
        MailMessenger.Unsubscribe(this);
    }

    public void MailReceived(SquadLeaveMessage message)
    {
        // Posted by SquadReconnectService when the player cancels the reconnect popup.
        Leave();
    }

    public Holder Create(Action onSuccess, ErrorCallback onCreateFailed)
    {
        // The squad id comes from the create response, since no id is known before the squad
        // exists.
        Action<CreateSquadResponse> onCreateSuccess = delegate(CreateSquadResponse createResponce)
        {
            JoinSquadSuccess(createResponce.State, createResponce.SquadId);
            if (onSuccess != null)
                onSuccess();
        };
        // Refreshes the stored matchmaking level before reading it, so the server gets the current
        // level; Join and RejoinAfterBattle follow the same order.
        Player.UpdatePlayerMatchmakingLevel();
        return _squadAPI.Create(MatchMakingController.GetPlayerLevel(), onCreateSuccess, onCreateFailed);
    }

    public Holder Join(string squadId, Action onJoinSuccess, ErrorCallback onJoinFailed)
    {
        // Only the state is taken from the response; the id is the one the caller asked to join.
        Action<JoinSquadResponse> onJoinSuccessAction = delegate(JoinSquadResponse joinResponce)
        {
            JoinSquadSuccess(joinResponce.State, squadId);
            if (onJoinSuccess != null)
                onJoinSuccess();
        };
        Player.UpdatePlayerMatchmakingLevel();
        return _squadAPI.AcceptInvite(squadId, MatchMakingController.GetPlayerLevel(), onJoinSuccessAction, onJoinFailed);
    }

    /// <summary>
    /// Requires an active squad, since both the refresh and the request read the current squad; on
    /// success the squad is refreshed after any caller callback.
    /// </summary>
    public Holder Invite(string playerID, Relation relation, Action onSuccess, ErrorCallback onInviteFailed)
    {
        if (onSuccess == null)
            onSuccess = () => { };
        onSuccess += () => Squad.Refresh();
        return _squadAPI.Invite(playerID, _squad.SquadID, relation, onSuccess, onInviteFailed);
    }

    public Holder RejectInvite(string squadID, Action onSuccess = null, ErrorCallback onCancelInviteFailed = null, InviteRejectionReason reason = null)
    {
        return _squadAPI.RejectInvite(squadID, onSuccess, onCancelInviteFailed, reason);
    }

    public Holder Leave(Action onSuccess = null, Action onFail = null)
    {
        // The Photon property is cleared at once, before the server answers.
        ExitGames.Client.Photon.Hashtable hashtable = new ExitGames.Client.Photon.Hashtable();
        hashtable.Add("squadId", null);
        PhotonNetwork.SetPlayerCustomProperties(hashtable);
        // Both outcomes reconnect the hangar client after the caller's callback, so the hangar
        // connection is renewed whether or not the server accepted the leave.
        Action action = delegate
        {
            onSuccess.SafeInvoke();
            ApplicationContext.HangarClient.ReconnectToCurrent(needWaitForAnswer: true);
        };
        Action onFail1 = delegate
        {
            onFail.SafeInvoke();
            ApplicationContext.HangarClient.ReconnectToCurrent(needWaitForAnswer: true);
        };
        // The request starts only when there is an active squad; otherwise null is returned, but
        // the local squad is still cleared below.
        var holder = HasActiveSquad ? Squad.Leave(action, onFail1) : null;
        // Clears the local squad without waiting for the server, which also deletes the saved
        // squad PlayerPrefs.
        Squad = null;
        return holder;
    }

    public Holder RejoinAfterBattle(Action onRejoinSuccess, ErrorCallback onRejoinFailed)
    {
        // Without a squad there is nothing to rejoin, so only the hangar connection is renewed.
        if (!HasActiveSquad)
        {
            ApplicationContext.HangarClient.ReconnectToCurrent(needWaitForAnswer: true);
            return null;
        }
        // Appending DeleteLastGameId runs the caller's callback first, then removes the saved game
        // id once the rejoin has finished.
        if (onRejoinSuccess != null)
            onRejoinSuccess += DeleteLastGameId;
        else
            onRejoinSuccess = DeleteLastGameId;
        // A request is sent only while the squad is in a game or the player is marked in battle;
        // otherwise success, including the game id cleanup, runs at once and null is returned.
        if (Squad.Squad.InGame != null || Squad.IsPLayerInBattle(Player.id))
        {
            Player.UpdatePlayerMatchmakingLevel();
            // LastGameId is null when no game id was saved for this squad.
            return _squadAPI.RejoinAfterBattle(Squad.SquadID, LastGameId, MatchMakingController.GetPlayerLevel(), onRejoinSuccess, onRejoinFailed);
        }
        onRejoinSuccess();
        return null;
    }

    public void SetSquadMembershipState(ISquadMember squadMember, PhotonPlayer player)
    {
        string str1 = player.SquadId();
        // A member counts as in the player's squad only when its Photon squadId equals the active
        // squad's id.
        squadMember.IsInMySquad = HasActiveSquad && Squad.SquadID.Equals(str1);
        squadMember.SquadId = str1;
    }

    public void SquadChanged()
    {
        OnSquadUpdated();
        // Saves the server time as a string; SquadRejoinableStrategy.GetTimeDiff parses it back
        // with Convert.ToInt64.
        PlayerPrefs.SetString(_lastSquadTimeKey, ServerTimeUtils.currentServerTime.ToString());
    }

    public void ReceiveKick()
    {
        ReasonOfDisband = "squad/dialogs_playerkicked";
        OnReceiveKick();
    }

    public void SquadLeaderEndMatching()
    {
        OnSquadLeaderEndMatching();
    }

    public void SquadLeaderStartMatching()
    {
        OnSquadLeaderStartMatching();
        // Raises the event before switching screens, so listeners react before the matchmaking
        // screen appears.
        GotoMatchmakingScreen();
    }

    public void MatchOpen()
    {
        TryGoToMatch();
    }

    public void PlayerLeadershipStatusChanged(bool status)
    {
        OnPlayerLeadershipStatusChanged(status);
    }

    private void JoinSquadSuccess(Squad squadInstance, string squadID)
    {
        Squad = new SquadV2(squadID, squadInstance, _squadAPI, this);
    }

    private void TryGoToMatch()
    {
        // Returns when there is no squad or it is not in a game.
        if (!HasActiveSquad || PlayerContext.SquadManager.Squad.Squad.InGame == null)
            return;

        GameRoomInfo inGame = PlayerContext.SquadManager.Squad.Squad.InGame;

        if (inGame == null)
            return;

        Hashtable hashtable = new Hashtable();
        hashtable["level"] = MatchMakingController.GetPlayerLevel();
        hashtable["userId"] = Player.id;
        hashtable["playerId"] = Player.id;
        hashtable[byte.MaxValue] = Player.name;
        PhotonNetwork.player.SetCustomProperties(hashtable);

        // The game id is saved and PlayerPrefs flushed before the scene loads, so
        // RejoinAfterBattle, even after a restart, can find which game the squad played.
        LastGameId = inGame.GameId;
        PlayerPrefs.Save();

        // Whole seconds since matching began, or 0 when unknown; e.g. 65432 ms becomes 65 after
        // integer division.
        int elapsedQueueTimeSec = !PlayerContext.SquadManager.Squad.Squad.MillisSinceMatchingStart.HasValue
            ? 0 : (int) PlayerContext.SquadManager.Squad.Squad.MillisSinceMatchingStart.Value / 1000;

        ApplicationContext.MatchLoaderService.LoadMatchScene(PlayerContext.SquadManager.Squad.Squad.InGame, GetType().ToString(), elapsedQueueTimeSec, "squads");
    }

    private void GotoMatchmakingScreen()
    {
        // When no screen transition is running the screen is switched at once; otherwise the
        // switch waits for the next shown screen.
        if (!MenuContext.CoreGameUI.UIRoot.ScreensManager.InTransition)
        {
            SwitchScreenAccordingToState(_squad.Squad);
            return;
        }

        MenuContext.CoreGameUI.UIRoot.ScreensManager.OnScreenShown += OnScreenTransitionEnded;
    }

    private void OnScreenTransitionEnded(GameUI.UIScreen screen)
    {
        // The handler removes itself first, so it runs for one transition only.
        MenuContext.CoreGameUI.UIRoot.ScreensManager.OnScreenShown -= OnScreenTransitionEnded;
        SwitchScreenAccordingToState(Squad.Squad);
    }

    private void SwitchScreenAccordingToState(Squad squad)
    {
        // A squad whose matching has started shows the squad matchmaking screen; any other squad
        // shows the plain squad screen.
        if (squad.MillisSinceMatchingStart.HasValue)
            GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.MatchmakingSquad);
        else
            GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.Squad);
    }

    public void DeletePlayerPrefs()
    {
        // Does nothing when no squad id is stored; DeleteLastGameId must run before the id key is
        // removed, because it builds its key from that id.
        if (PlayerPrefs.HasKey(_lastSquadIdKey))
        {
            DeleteLastGameId();
            PlayerPrefs.DeleteKey(_lastSquadIdKey);
            PlayerPrefs.DeleteKey(_lastSquadTimeKey);
        }
    }

    private void DeleteLastGameId()
    {
        // Uses the id stored in PlayerPrefs, not the current instance, so it works after the squad
        // has been cleared.
        PlayerPrefs.DeleteKey(_lastGameIdKey + PlayerPrefs.GetString(_lastSquadIdKey));
    }

    private string LastGameId
    {
        // Keyed by the current squad's id, so it requires a squad instance; returns null when
        // nothing was saved for it.
        get { return PlayerPrefs.HasKey(_lastGameIdKey + Squad.SquadID) ? PlayerPrefs.GetString(_lastGameIdKey + Squad.SquadID) : null; }
        set { PlayerPrefs.SetString(_lastGameIdKey + Squad.SquadID, value); }
    }

    public Holder RejoinAfterReboot(Action<RejoinResult> onRejoinFinished)
    {
        Action<GetSquadResponse> onSuccess = delegate(GetSquadResponse success)
        {
            SuccessGettingSquadAfterReboot(success, onRejoinFinished);
        };
        ErrorCallback onError = delegate(int code, ResponseError response, ErrorMessage errorMessage)
        {
            FailedGettingSquadAfterDisconnect(code, response, errorMessage, onRejoinFinished);
        };
        // Asks the server for the squad whose id was stored before the restart.
        return _squadAPI.Get(PlayerPrefs.GetString(_lastSquadIdKey), onSuccess, onError);
    }

    private void SuccessGettingSquadAfterReboot(GetSquadResponse response, Action<RejoinResult> onRejoinFinished)
    {
        // The saved id and game id are read before DeletePlayerPrefs wipes them; a joined squad
        // stores its id again through JoinSquadSuccess.
        string lastId = PlayerPrefs.GetString(_lastSquadIdKey);
        string lastGameId = PlayerPrefs.HasKey(_lastGameIdKey + lastId) ? PlayerPrefs.GetString(_lastGameIdKey + lastId) : null;
        DeletePlayerPrefs();
        // A null state means the player is no longer in that squad, so the rejoin reports Kicked.
        if (response.State == null)
        {
            onRejoinFinished(RejoinResult.Kicked);
            return;
        }
        // A squad still in a game is not joined here; the caller gets InBattle.
        if (response.State.InGame != null)
        {
            onRejoinFinished(RejoinResult.InBattle);
            return;
        }

        JoinSquadSuccess(response.State, lastId);
        if (lastGameId != null)
        {
            // The saved game id is written back under the same squad id, then a battle rejoin is
            // tried with no callbacks.
            LastGameId = lastGameId;
            RejoinAfterBattle(null, null);
        }

        if (!MenuContext.CoreGameUI.UIRoot.ScreensManager.InTransition)
            SwitchScreenAccordingToState(response.State);
        else
            MenuContext.CoreGameUI.UIRoot.ScreensManager.OnScreenShown += OnScreenTransitionEnded;

        // Success is reported after the screen switch is done or scheduled.
        onRejoinFinished(RejoinResult.Success);
    }

    private void FailedGettingSquadAfterDisconnect(int code, ResponseError error, ErrorMessage message, Action<RejoinResult> onRejoinFinished)
    {
        // The error details are ignored; any failure reports Failed and drops the saved squad
        // data.
        onRejoinFinished(RejoinResult.Failed);
        DeletePlayerPrefs();
    }

    public void LeaveRemoteLastSquad()
    {
        // no chance to get response if there is no connection
        // that's right to delete info about SquadId from PlayerPrefs
        if (PlayerPrefs.HasKey(_lastSquadIdKey))
            _squadAPI.Leave(PlayerPrefs.GetString(_lastSquadIdKey));
        // Runs whether or not a leave request was sent.
        DeletePlayerPrefs();
    }
}
