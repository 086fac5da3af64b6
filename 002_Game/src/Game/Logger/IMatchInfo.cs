namespace Game.Logger
{
	/// <summary>
	/// What the match logger gathered about one match; kept by the match storage and passed on when
	/// the logger changes.
	/// </summary>
	public interface IMatchInfo
	{
	}
}
