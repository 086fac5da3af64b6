/*
 * Screen view for the gacha. It re-dispatches the count from whichever roll button is pressed, and
 * the open animation's completion, as its own signals. SetData writes the per-button prices and
 * the currency icon and starts a countdown to the end date. When the countdown ends it hides the
 * timer, disables the listed buttons and dispatches OnTimesUp. The mediator drives the animation
 * through ShowReward, SkipAnimation and ResetAnimation.
 */
using DefaultNamespace;
using Game;
using Game.Validation;
using GameUI;
using MVCS.Services;
using MVCS.View.Gacha.NewGacha.Widgets;
using Solvovel.App.Components.Widgets;
using Solvovel.App.Utils;
using Solvovel.App.Utils.Extensions;
using RSG;
using Scripts.Utils;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Gacha.NewGacha
{
    public class NewGachaView : ScreenView
    {
        /// <summary>
        /// Carries the open count configured on the roll button that was pressed.
        /// </summary>
        public readonly Signal<int> OnOpen = new Signal<int>();
        public readonly Signal OnAnimationComplete = new Signal();
        public readonly Signal OnTimesUp = new Signal();

        [Header("Widgets:")] [SerializeField, ExpectNotNull]
        private NewGachaAnimationController _openAnimation;


        [SerializeField, ExpectNotNull] private WidgetButton _buyCurrencyButton;
        [SerializeField, ExpectNotNull] private TextWidget _timer;
        [SerializeField] private RollNewGachaButton[] _rollButtons;
        /// <summary>
        /// These Button components are disabled when the countdown ends.
        /// </summary>
        [SerializeField] private Button[] _disableOnTimesUp;

        [Header("Signals:")] [SerializeField] public SignalTrigger OnBuyCurrency;
        [SerializeField, ExpectNotNull] public SignalTrigger OnHistory;
        [SerializeField, ExpectNotNull] public SignalTrigger OnInfo;
        [SerializeField, ExpectNotNull] public SignalTrigger OnSkip;

        private Coroutine _timerRoutine;

        protected override void OnRegister()
        {
            base.OnRegister();
            _openAnimation.OnComplete.MapListener(OnAnimationComplete.Dispatch);

            _rollButtons.Foreach(x => { x.OnOpen.MapListener<int>(OnOpen.Dispatch); });
        }

        #region Setups

        public void SetData(CurrencyCount openPrice, long endDate)
        {
            _rollButtons.Foreach(x => { x.UpdatePrice(openPrice); });

            UIUtils.SetCurrencyIcon(openPrice.CurrencyType, _buyCurrencyButton.Widget.Icon);
            // The timer coroutine is kept in _timerRoutine so OnRemove can stop it. UpdateTimer
            // receives the remaining seconds and OnEventFinished runs when the end date is
            // reached.
            TimerUtils.UpdateUntil(ref _timerRoutine, endDate, UpdateTimer, OnEventFinished);
        }

        #endregion

        #region Public api

        public IPromise ShowReward()
        {
            // The returned promise resolves when the open animation completes, whether it plays
            // through or is skipped.
            return _openAnimation.StartAnimation();
        }

        public void SkipAnimation()
        {
            _openAnimation.ForceComplete();
        }

        public void ResetAnimation()
        {
            _openAnimation.ResetAnimation();
        }

        #endregion

        #region Private api

        private void UpdateTimer(long timeLastsSec)
        {
            _timer.Value.text = UIUtils.GetStringForSeconds(timeLastsSec);
        }
        
        private void OnEventFinished()
        {
            _timer.SetVisible(false);
            _disableOnTimesUp.Foreach(x => x.enabled = false);
            OnTimesUp.Dispatch();
        }

        #endregion

        protected override void OnRemove()
        {
            base.OnRemove();
            // Stops the countdown so it does not keep updating the timer or fire OnTimesUp after
            // the view is removed.
            _timerRoutine.TryStop();
        }
    }
}
