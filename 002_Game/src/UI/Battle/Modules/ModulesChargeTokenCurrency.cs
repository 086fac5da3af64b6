/*
 * HUD counter for the MODULE_CHARGE currency in the match wallet. Start hides it, subscribes to
 * currency-state mail and to wallet changes, and writes the current balance. Incoming mail decides
 * whether it is visible: only while the actor is alive with an active module, or while the spawn
 * panel is open and some mech has one. The inspector masks from the base class must permit the
 * same states.
 */
using Game.Core;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UI.Battle.BattleCurrency;
using UI.Battle.Resurrection;
using UnityEngine;

namespace UI.Battle.Modules
{
    public class ModulesChargeTokenCurrency : MatchCurrency
    {
        /// <summary>
        /// Last value written, so OnEnable can redraw it after the object was inactive.
        /// </summary>
        private long _lastValue;
        private readonly Price.CurrencyType _moduleChargeCurrencyType = Price.CurrencyType.MODULE_CHARGE;
        
        protected override bool IsEnabledInThisMatch => true;

        private void Start()
        {
            gameObject.SetActive(false);
            Init();
        }

        private void Init()
        {
            Subscribe();
            
            // Registered with DisposeWith(this); the base OnDestroy calls this.DisposeBy().
            MatchContext.MatchWallet.OnCurrencyChanged.MapListener(OnCurrencyCountChanged).DisposeWith(this);
            
            SetText(MatchContext.MatchWallet.GetCurrency(_moduleChargeCurrencyType));
        }

        
        /// <summary>
        /// Redraws the cached value; before Init runs this is 0.
        /// </summary>
        protected new void OnEnable()
        {
            SetText(_lastValue);
        }

        /// <summary>
        /// Formats through GetStringForBigValues with ceiling rounding before passing the result to
        /// MatchCurrency's string overload.
        /// </summary>
        public void SetText(long newValue)
        {
            _lastValue = newValue;
            SetText(UIUtils.GetStringForBigValues(newValue, UIUtils.RoundRule.Ceiling, false));
        }

        private void OnCurrencyCountChanged(Price.CurrencyType currencyType, long price)
        {
            // The wallet reports changes for every currency type; only module charge is shown
            // here.
            if (currencyType != _moduleChargeCurrencyType)
                return;
            
            SetText(price);
        }
        
        public override void MailReceived(MatchCurrencyStateChangedMailMessage message)
        {
            // The base decides visibility first; the balance is then read again so the counter is
            // current when it appears.
            base.MailReceived(message);
            
            SetText(MatchContext.MatchWallet.GetCurrency(_moduleChargeCurrencyType));
        }
        
        /// <summary>
        /// Passes only when the base mask checks pass and one pairing of flags holds. For example,
        /// ActorIsAlive with CurrentMechHasActiveModule passes even with the spawn panel closed.
        /// SpawnPanelShown passes only together with AtLeastOneMechHasActiveModule.
        /// </summary>
        protected override bool CheckState(MatchCurrencyStateChangedMailMessage message)
        {
            if (base.CheckState(message))
            {
                var isActorAliveWithActiveModule = (MatchAndActorStatusForCurrency.ActorIsAlive & message.ActorState) != 0 && (ActiveModuleStatusForCurrency.CurrentMechHasActiveModule & message.ModuleState) != 0;
                var isPanelShownWithActiveModule = (SpawnPanelStatusForCurrency.SpawnPanelShown & message.PanelState) != 0 && (ActiveModuleStatusForCurrency.AtLeastOneMechHasActiveModule & message.ModuleState) != 0;
                return isActorAliveWithActiveModule || isPanelShownWithActiveModule;
            }
            
            return false;
        }
    }
}
