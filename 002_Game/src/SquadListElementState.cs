/// <summary>
/// What a player row of the squad lists shows: nothing yet, an invite sent and waiting, the player
/// ready (in the squad), or the row locked.
/// </summary>
public enum SquadListElementState
{
	Default,
	Waiting,
	Ready,
	Disabled
}
