using System;

namespace Game.Match
{
	/// <summary>
	/// A running battle: its type, state, the local player's team and its start and finish.
	/// </summary>
	public interface IMatch
	{
		MatchType matchType { get; }

		MatchState matchState { get; }

		Team.Team team { get; set; }

		/// <summary>
		/// Whether remote mechs far from the player drop their physics (RemoteActorPhysicsController).
		/// </summary>
		bool RemoteActorPhysicsControllerOn { get; }

		event Action MatchStartedEvent;

		/// <summary>
		/// Passes the new state, then the one before it.
		/// </summary>
		event Action<MatchState, MatchState> MatchFinishedEvent;
	}
}
