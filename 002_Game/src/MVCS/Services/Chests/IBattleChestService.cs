/*
 * Battle chest queries: an enabled flag, honor data, status, and reward and per-division lookups.
 * Only GetStatusAdaptedForPostcombat returns a result directly; the other calls, including the
 * ad-based upgrade, return RSG promises, so callers continue in their handlers.
 */
using BattleMechs.Client.Message.Chest;
using MVCS.View.Chest.Battle;
using RSG;

namespace MVCS.Services.Chests
{
    public interface IBattleChestService
    {
        bool BattleChestsEnabled { get; }

        BattleChestHonorWrapper Honor { get; }
        BattleChestStatusMessage GetStatusAdaptedForPostcombat();
        IPromise<BattleChestStatusMessage> RequestStatusAdaptedForGarage();

        IPromise<string> UpgradeRewardByAd(string chestDivision, VideoAdInGame placement);
        IPromise<BattleChestInfoMessage> GetRewardForChestType(string chestType);
        IPromise<bool> HasChestForDivision(string league, int division);
        IPromise<BattleChestStatusMessage> GetBattleChestStatusMessage();
    }
}
