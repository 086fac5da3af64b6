namespace Game.Sprites
{
	/// <summary>
	/// What the sprites service knows of its providers.
	/// </summary>
	public static class SpritesServiceManifest
	{
		/// <summary>
		/// The context whose lifetime a provider's sprites share.
		/// </summary>
		public enum Scope
		{
			Application,
			Menu,
			Match
		}
	}
}
