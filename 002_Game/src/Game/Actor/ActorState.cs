namespace Game.Actor
{
	/// <summary>
	/// Life stage of an actor: made but not started, started and alive, or destroyed.
	/// </summary>
	public enum ActorState
	{
		Inactive = 0,
		Active = 1,
		Destructed = 2
	}
}
