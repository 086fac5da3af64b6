/// <summary>
/// How a rejoin of the squad after a restart or a battle ended.
/// </summary>
public enum RejoinResult
{
	Success,
	Failed,
	Kicked,
	InBattle,
}
