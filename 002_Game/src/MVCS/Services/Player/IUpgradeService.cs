/*
 * Controls item upgrades: checks progress, starts or skips one with a source string and result
 * callback, or tries a fast upgrade.
 */
namespace MVCS.Services.Player
{
    public interface IUpgradeService
    {
        bool UpgradeRushEnabled { get; }

        bool IsUpgrading(IUpgradableItem item);
        void StartUpgrade(IUpgradableItem item, string source, System.Action<IUpgradableItem> onResult);
        void SkipUpgrade(IUpgradableItem item, string source, System.Action<IUpgradableItem> onResult);
        bool TryToUpgradeFast(IUpgradableItem item);
    }
}
