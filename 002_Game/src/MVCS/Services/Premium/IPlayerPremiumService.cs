using System;

namespace MVCS.Services.Premium
{
    /// <summary>
    /// The player's premium: whether it runs, whether it is time to prolong it, and its purchase.
    /// </summary>
    public interface IPlayerPremiumService
    {
        event Action ParamsChanged;

        bool IsPremium { get; }
        bool IsProlongateThreshold { get; }

        void StartPurchase(string tag, string battleId);
        void StartPurchase(string tag, string battleId, int softCurrencyBonus, int xpBonus);
    }
}
