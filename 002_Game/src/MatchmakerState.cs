/// <summary>
/// Where a matchmaker is: connecting to its server, joining and matching, going to the match, or
/// stopped (canceled, busy, banned, disconnected).
/// </summary>
public enum MatchmakerState
{
	Idle,
	Connecting,
	Connected,
	Joining,
	Joined,
	Matching,
	GoingToMatch,
	Canceled,
	Busy,
	Banned,
	Disconnected,
}
