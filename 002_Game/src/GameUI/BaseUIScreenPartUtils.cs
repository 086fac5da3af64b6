using Game.Core;

namespace GameUI
{
	/// <summary>
	/// What the screen parts' shared buttons do.
	/// </summary>
	public static class BaseUIScreenPartUtils
	{
		/// <summary>
		/// The upgrade button of a mech or an item: the upgrade popup (the promotion popup for a
		/// rank step), which shows the upgrade under way with its skip when there is one.
		/// </summary>
		public static void OnUpgradeButtonClicked(IUpgradableItem item, string source)
		{
			MenuContext.UpgradeController.Upgrade(item, source);
		}
	}
}
