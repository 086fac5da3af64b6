/*
 * Exposes premium state from the global Player and opens the premium purchase popup. It also
 * re-raises Player's params-changed event as ParamsChanged once Initialize has subscribed.
 */
using System;
using Scripts.Utils;
using Zenject;

namespace MVCS.Services.Premium
{
    public class PlayerPremiumService : IPlayerPremiumService, IDisposable, IInitializable
    {
        public PlayerPremiumService()
        { }

        public event Action ParamsChanged;

        public bool IsPremium
        {
            get { return global::Player.isPremium; }
        }

        public bool IsProlongateThreshold
        {
            // True once the remaining premium time falls to the threshold or below; with 3 left
            // and a threshold of 5 it is true, with 6 left it is false.
            get { return global::Player.premiumRestTime <= global::Player.premiumProlongateThreshold; }
        }

        public void StartPurchase(string tag, string battleId)
        {
            GameUI.PremiumPopup.Create(tag, battleId);
        }

        public void StartPurchase(string tag, string battleId, int softCurrencyBonus, int xpBonus)
        {
            GameUI.PremiumPopup.Create(tag, battleId, softCurrencyBonus, xpBonus);
        }

        public void Initialize()
        {
            global::Player.playerParamsChangedEvent += OnParamsChanged;
        }

        public void Dispose()
        {
            global::Player.playerParamsChangedEvent -= OnParamsChanged;
        }

        private void OnParamsChanged()
        {
            // SafeInvoke is used because ParamsChanged may have no subscribers.
            ParamsChanged.SafeInvoke();
        }
    }
}
