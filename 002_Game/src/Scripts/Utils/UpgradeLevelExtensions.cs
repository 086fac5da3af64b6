namespace Scripts.Utils
{
	/// <summary>
	/// Levels of upgradable items.
	/// </summary>
	public static class UpgradeLevelExtensions
	{
		/// <summary>
		/// The level an upgrade from this one reaches: the next.
		/// </summary>
		public static int GetUpgradeTo(this int level)
		{
			return level + 1;
		}
	}
}
