namespace Game.Common
{
	/// <summary>
	/// A component that tells the range its value moves in.
	/// </summary>
	public interface IRangeRelated
	{
		float min { get; }
		float max { get; }
	}
}
