/// <summary>
/// How a rejoin of the squad after a restart or a battle ended (or that the player declined it).
/// </summary>
public enum RejoinResult
{
	Success,
	Failed,
	Kicked,
	InBattle,
	/// <summary>
	/// The player declined to rejoin.
	/// </summary>
	Cancel,
}
