// Stands in for PUN's ActorProperties: well-known keys of player properties.
public static class ActorProperties
{
	/// <summary>
	/// Key of the player's name in its properties.
	/// </summary>
	public const byte PlayerName = 255;
}
