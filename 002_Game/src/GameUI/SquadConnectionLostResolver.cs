namespace GameUI
{
	/// <summary>
	/// The connection watch of a screen that waits on the player's squad (the post-combat rejoin).
	/// </summary>
	public class SquadConnectionLostResolver : ConnectionLostResolver
	{
	}
}
