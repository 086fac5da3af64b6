namespace Game.Common
{
	/// <summary>
	/// A component whose value range is set from outside.
	/// </summary>
	public interface IRangeDependent
	{
		float min { set; }
		float max { set; }
	}
}
