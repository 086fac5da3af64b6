/*
 * Runs one client's matchmaking session against a server API, tracking progress in a
 * MatchmakerState that raises an event on every change. Joining and leaving are asynchronous
 * requests whose pending handles are kept, so that a join asked for while a leave is still pending
 * is deferred and resumed when the leave completes. Once the join succeeds, a notifier delivers
 * server events such as GoToMatch, which leaves the queue and hands the room to a match loader
 * together with the seconds spent waiting.
 */
using System;
using System.Diagnostics;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Message;
using Other.BattleMechs.UnityScripts.Common.Tickers;
using ServerClientCommon;

using IMatchmakingResource = BattleMechs.Client.IMatchmakingResource;

public class HangarBasedMatchmaker : IServerMatchmaker
{

  public HangarBasedMatchmaker(IMatchMakingEventsNotifier eventsNotifier, 
                               IMatchmakingResource apiResource,
                               Game.Core.IMatchLoaderService matchLoader)
  {
    _stopwatch = new Stopwatch();
    _eventsNotifier = eventsNotifier;
    _apiResource = apiResource;
    _matchLoader = matchLoader;
  }

  public event Action<MatchmakerState> MatchmakerStateChangedEvent = delegate {};
  public long? MillisTillEstimatedMatchingFinish { get; private set; }

  public MatchmakerState State
  {
    get => _matchmakerState;
    // Raises MatchmakerStateChangedEvent only when the value actually changes, so repeated
    // assignments of the same state stay silent.
    private set
    {
      if (value == _matchmakerState)
        return;

      _matchmakerState = value;
      MatchmakerStateChangedEvent(value);
    }
  }

  public void StartMatchmaking(GameMode gameMode, Action onFailed)
  {
    if (State == MatchmakerState.GoingToMatch)
      return;

    _gameMode = gameMode;
    _onJoinFailed = onFailed;
    Join();
  }

  public void StopMatchmaking()
  {
    if (State != MatchmakerState.GoingToMatch)
    {
      // LeaveMatchmaking runs before the switch to Idle because it sends the server leave request
      // only while the state is still Joined or Joining.
      LeaveMatchmaking();
      State = MatchmakerState.Idle;
    }
  }

  public void Dispose()
  {
    StopMatchmaking();
  }

  public void HandleDisconnect()
  {
    // Idle is set first, so the following LeaveMatchmaking only drops local handles and listening
    // and sends no leave request.
    State = MatchmakerState.Idle;
    LeaveMatchmaking();
  }

  private void Join()
  {
    if (State == MatchmakerState.Joined || State == MatchmakerState.Joining || State == MatchmakerState.GoingToMatch)
      return;

    // A leave request is still pending, so the join is deferred and OnMMLeaveFinished calls Join
    // again later.
    if (WaitingForLeaveRequest())
    {
      _connectAfterLeave = true;
      return;
    }
    
    _connectAfterLeave = false;
    
    State = MatchmakerState.Joining;

    if (_stopwatch.IsRunning)
      _stopwatch.Stop();

    _stopwatch.Reset();
    _stopwatch.Start();

    _joinHolder = _apiResource.Join(_gameMode, OnMMJoinSuccess, OnMMJoinFailed);
  }

  private bool WaitingForLeaveRequest()
  {
    return Game.Core.Holder.SafeCheck(_leaveHolder);
  }

  private void OnMMJoinSuccess(JoinMatchmakingResponse response)
  {
    _onJoinFailed = null;
    _joinHolder = null;
    
    // If the matchmaker was stopped while the request was in flight, the late success is ignored.
    if (State != MatchmakerState.Joining)
      return;

    _eventsNotifier.StartListeningNotifications(this);
    MillisTillEstimatedMatchingFinish = response.MillisTillEstimatedMatchingFinish;
    State = MatchmakerState.Joined;
  }

  private void OnMMJoinFailed(int status, ResponseError code, ErrorMessage message)
  {
    State = MatchmakerState.Idle;
    MillisTillEstimatedMatchingFinish = null;
    _joinHolder = null;
    _onJoinFailed();

    AnalyticsUtils.OnMatchmakingFailed(code, message == null ? string.Empty : message.error, "HangarBased");
  }

  private void OnMMLeaveFinished()
  {
    _leaveHolder = null;
    
    if (_connectAfterLeave)
    {
      _connectAfterLeave = false;
      Join();
    }
  }

  /// <summary>
  /// A failed leave is treated as finished, so a deferred join still proceeds.
  /// </summary>
  private void OnMMLeaveFailed(int code, ResponseError error, ErrorMessage message)
  {
    OnMMLeaveFinished();
  }

  private void LeaveMatchmaking()
  {
    Game.Core.Holder.SafeRelease(ref _joinHolder);
    _joinHolder = null;
    _connectAfterLeave = false;
    
    MillisTillEstimatedMatchingFinish = null;
    _eventsNotifier.EndListeningNotification();

    // Only a queue the server knows about needs a leave request, and at most one is kept pending.
    if (State == MatchmakerState.Joined || State == MatchmakerState.Joining)
    {
      if (!WaitingForLeaveRequest())
        _leaveHolder = _apiResource.Leave(OnMMLeaveFinished, OnMMLeaveFailed);
    }
  }

  public void KickedFromMatchMaking()
  {
    State = MatchmakerState.Busy;
  }

  public void GoToMatch(GameRoomInfo roomInfo)
  {
    // GoingToMatch is set first so LeaveMatchmaking sends no leave request.
    State = MatchmakerState.GoingToMatch;
    LeaveMatchmaking();

    _stopwatch.Stop();

		var levelId = roomInfo.GameType == GameType.KingOfTheHill1WithBots ? "Matches/KOHBotMatch" : "Matches/KOHMatch";

    // The cast binds before the division, so whole seconds are truncated, e.g. 12345 ms gives 12.
    _matchLoader.LoadMatchScene(roomInfo, GetType().ToString(), (int)_stopwatch.ElapsedMilliseconds / 1000, levelId);
  }

  private GameMode _gameMode;
  private Action _onJoinFailed;
  private MatchmakerState _matchmakerState;
  private Stopwatch _stopwatch;
  private Game.Core.Holder _joinHolder;
  private Game.Core.Holder _leaveHolder;
  private bool _connectAfterLeave;
  private IMatchMakingEventsNotifier _eventsNotifier;
  private IMatchmakingResource _apiResource;
  private Game.Core.IMatchLoaderService _matchLoader;

}
