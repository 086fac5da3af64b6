namespace Game.LOD
{
	/// <summary>
	/// The detail level of the scenery that a battle loads.
	/// </summary>
	public enum SceneLevelOfDetails
	{
		Low,
		Medium,
		High
	}
}
