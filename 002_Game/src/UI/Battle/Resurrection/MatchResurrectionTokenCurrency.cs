/*
 * HUD counter for resurrection tokens. Start hides it and defers Init until the resurrection
 * service becomes enabled for tokens. It redraws and triggers an "add value" animation whenever
 * the token count changes, and redraws after each state message. It turns to the low color when
 * the service reports low tokens and either all mechs are dead or the spawn panel is open.
 * Visibility also requires the message's resurrection state to fit its own mask.
 */
using Game.Core;
using Game.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UI.Battle.BattleCurrency;
using UnityEngine;

namespace UI.Battle.Resurrection
{
    public class MatchResurrectionTokenCurrency : MatchCurrency
    {
        [SpaceAttribute(10)]
        [Header("ResurrectionSpecific")]
        [SerializeField] private Animator _animator;
        [SerializeField, BitMask(typeof(ResurrectionServiceState))]
        private ResurrectionServiceState _resurrectionServiceState;

        /// <summary>
        /// Last count written, so OnEnable can redraw it after the object was inactive.
        /// </summary>
        private long _lastValue;

        [SerializeField] private string _triggerName = "AddValue";

        protected override bool IsEnabledInThisMatch => MatchContext.ResurrectionService.IsEnabledForTokens();

        private void Start()
        {
            if (!IsEnabledInThisMatch)
            {
                // Init runs later from the enable event.
                MatchContext.ResurrectionService.OnResurrectionServiceEnabled.MapListener(Init).DisposeWith(this);
                gameObject.SetActive(false);
                return;
            }

            Init();
        }

        private void Init()
        {
            Subscribe();
            
            MatchContext.ResurrectionService.OnResurrectionCurrencyCountChanged
                .MapListener(OnResurrectionCurrencyCountChanged).DisposeWith(this);
            
            SetText(MatchContext.ResurrectionService.GetResurrectionCurrency());
        }

        
        /// <summary>
        /// Redraws the cached count, which is 0 before Init runs.
        /// </summary>
        protected new void OnEnable()
        {
            SetText(_lastValue);
        }

        public void SetText(long newValue)
        {
            _lastValue = newValue;
            SetText(UIUtils.GetStringForBigValues(newValue, UIUtils.RoundRule.Ceiling, false));
            var isLowInTokens = MatchContext.ResurrectionService.IsLowByTokens();
            // Both flags come from the last state message. Low tokens alone leave the default
            // color while the panel is closed and a mech is alive.
            var showLow = AllMechsAreDead || PanelIsOpened;
            SetLowOrDefaultColor(isLowInTokens && showLow);
        }
        
        private void TryPlayAnimation()
        {
            // The animator is optional; without one, only the text changes.
            if (_animator != null)
            {
                _animator.SetTrigger(_triggerName);
            }
        }

        private void OnResurrectionCurrencyCountChanged(long tokenDiff)
        {
            TryPlayAnimation();
            SetText(MatchContext.ResurrectionService.GetResurrectionCurrency());
        }

        public override void MailReceived(MatchCurrencyStateChangedMailMessage message)
        {
            // The base runs CheckState first and stores the new panel state, so the SetText below
            // colors the count using this message's flags.
            base.MailReceived(message);
            
            SetText(MatchContext.ResurrectionService.GetResurrectionCurrency());
        }
        
        protected override bool CheckState(MatchCurrencyStateChangedMailMessage message)
        {
            // Same subset test as the base: every resurrection flag in the message must also be
            // set in _resurrectionServiceState.
            if (base.CheckState(message))
                return (message.ResurrectionState & _resurrectionServiceState) == message.ResurrectionState;
            
            return false;
        }
    }
}
