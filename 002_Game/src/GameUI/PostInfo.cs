namespace GameUI
{
	/// <summary>
	/// A post the game shares (ShareService).
	/// </summary>
	public class PostInfo
	{
		/// <summary>
		/// What the shared post shows.
		/// </summary>
		public enum PostType
		{
			COMMON,
			SQUAD,
			DreamSquad
		}
	}
}
