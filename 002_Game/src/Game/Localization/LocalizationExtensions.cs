namespace Game.Localization
{
	/// <summary>
	/// Localization called on the key itself.
	/// </summary>
	public static class LocalizationExtensions
	{
		/// <summary>
		/// The text for this key (see Localization.GetText).
		/// </summary>
		public static string GetText(this string key)
		{
			return Localization.GetText(key);
		}

		/// <summary>
		/// The text for this key (see Localization.Localize).
		/// </summary>
		public static string Localize(this string key)
		{
			return Localization.Localize(key);
		}
	}
}
