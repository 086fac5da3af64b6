using System;
using ExitGames.Client.Photon;

/// <summary>
/// A matchmaker run by the matchmaking server: matching for the squad, the squad's procedures, and
/// the state and waiting-player count it reports.
/// </summary>
public interface IServerMatchmaker
{
	/// <summary>
	/// The new state, then the old one.
	/// </summary>
	event Action<MatchmakerState, MatchmakerState> MatchmakerStateChangedEvent;
	event Action<int, int> UnmatchedPlayerCountChangedEvent;

	MatchmakerState State { get; }

	void StartMatchmaking();
	void Cancel();
	void RegisterProcedure(string procedureName, Action<Hashtable> callback);
	void RemoveProcedure(string procedureName);
}
