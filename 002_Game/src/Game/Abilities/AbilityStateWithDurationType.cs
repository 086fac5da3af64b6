namespace Game.Abilities
{
	/// <summary>
	/// What a timed ability stage stands for; it picks the stat that scales the stage's length.
	/// </summary>
	public enum AbilityStateWithDurationType
	{
		Duration,
		Cooldown
	}
}
