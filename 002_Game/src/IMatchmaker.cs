/*
 * Defines a matchmaker contract: connect, optionally to an indexed server, then start or cancel
 * matchmaking, and watch state and unmatched-player counts through events. Named procedures are
 * sent to a PhotonPlayer with a Photon Hashtable of parameters.
 */
using System;
using ExitGames.Client.Photon;

/// <summary>
/// Matchmaker interface
/// </summary>
public interface IMatchmaker
{
    event Action<MatchmakerState, MatchmakerState> MatchmakerStateChangedEvent;
    event Action<int, int> UnmatchedPlayerCountChangedEvent;

    MatchmakerState State { get; }
    void Connect();
    void Connect(int serverIndex);
    void Disconnect();
    void Cancel();
    void StartMatchmaking();

    int UnmatchedPlayerCount { get; }

    void RemoteCallProcedure(PhotonPlayer player, string procedureName, Hashtable parameters);
    /// <summary>
    /// Callbacks are keyed by procedure name, and RemoveProcedure takes that same name to
    /// unregister one.
    /// </summary>
    void RegisterProcedure(string procedureName, Action<Hashtable> callback);
    void RemoveProcedure(string procedureName);

    void Dispose();
}
