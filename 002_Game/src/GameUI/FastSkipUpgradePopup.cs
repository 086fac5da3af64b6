using Game.Core;
using Game.Localization;

namespace GameUI
{
	/// <summary>
	/// Asked when the player starts an upgrade while another item's upgrade runs (one runs at a
	/// time): finishing the running one at once for its skip cost, then the upgrade of the
	/// candidate opens.
	/// </summary>
	public static class FastSkipUpgradePopup
	{
		private const string CaptionKey = "hangar/upgrade_in_progress_header";
		private const string TextKey = "hangar/fast_skip_upgrade";
		private const string Source = "pop-up/fast_skip_upgrade";

		public static UniversalPopup Create(IUpgradableItem candidate, IUpgradableItem current)
		{
			if (current == null)
			{
				MenuContext.UpgradeController.Upgrade(candidate, Source);
				return null;
			}
			var cost = current.GetUpgradeSkipCost();
			return UniversalPopup.CreateConfirmation(Localization.GetText(CaptionKey),
				Localization.GetFormattedText(TextKey, current.Name, cost.Get(Price.CurrencyType.HARD)),
				() => MenuContext.UpgradeController.SkipUpgrade(current, Source,
					item => MenuContext.UpgradeController.Upgrade(candidate, Source),
					(status, code, message) => ErrorPopup.Create(Localization.GetText("error/skip_upgrade"))));
		}
	}
}
