using System;
using BattleMechs.Client.Api.V1.Matchmaking2;

/// <summary>
/// A matchmaker queued on the game server (HangarBasedMatchmaker): it joins for a game mode, hears
/// the server's notifications (IMatchMakingEventsNotifier) and goes to the match the server made.
/// </summary>
public interface IServerMatchmaker
{
	/// <summary>
	/// The new state.
	/// </summary>
	event Action<MatchmakerState> MatchmakerStateChangedEvent;

	MatchmakerState State { get; }

	/// <summary>
	/// The server's estimate of the wait, or null when it gave none or nobody is queued.
	/// </summary>
	long? MillisTillEstimatedMatchingFinish { get; }

	void StartMatchmaking(GameMode gameMode, Action onFailed);

	void StopMatchmaking();

	/// <summary>
	/// The server dropped the player from its queue.
	/// </summary>
	void KickedFromMatchMaking();

	/// <summary>
	/// The server made the match: the matchmaker leaves the queue and loads it.
	/// </summary>
	void GoToMatch(GameRoomInfo roomInfo);
}
