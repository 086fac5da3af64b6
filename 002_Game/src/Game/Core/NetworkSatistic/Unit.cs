namespace Game.Core.NetworkSatistic
{
	/// <summary>
	/// The unit that Math.Rescale gives a memory or traffic size in.
	/// </summary>
	public enum Unit
	{
		KB,
		MB,
		GB
	}
}
