namespace Game.UI
{
	/// <summary>
	/// The battle's interface sounds that a PlaySoundMailMessage asks for.
	/// </summary>
	public enum BattleSoundType
	{
		AbilityIsReady
	}
}
