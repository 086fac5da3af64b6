/*
 * Shared base for workshop speed-up popups: the view shows a countdown whose skip price is
 * recalculated from the seconds left, and the mediator handles the pay-to-skip flow. The
 * mediator's OnRegister maps close and skip, then UpdatePopup either fills the view through the
 * subclass's SetData or closes it when the task has already finished. A skip sets the view to
 * loading, checks the wallet for GetPrice, runs the subclass's Dispatch, and closes the popup; any
 * failure closes it and shows an error popup. The view's timer coroutine is restarted by
 * ResetTimer and stopped in OnRemove.
 */
using System;
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI;
using GameUI.UI_3._0.CommonLinks;
using Game.Localization;
using MVCS.Services;
using MVCS.Services.Player;
using MVCS.View.Gacha.Lottery.Widgets;
using MVCS.View.Workshop.Widgets;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using RSG;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace MVCS.View.Workshop.Popups
{
    public abstract class AbstractWorkshopSpeedUpPopup : WindowLinkView
    {
        protected AbstractWorkshopSpeedUpPopup()
        {
        }

        protected ContentItemInfoRenderer Reward => RequireLinks<ContentItemInfoRenderer>("#rewardElement");
        protected WorkshopProgressWidget ShardProgress => RequireLinks<WorkshopProgressWidget>(string.Empty);

        protected CurrencyWaitButtonLinks SpeedUpButton => RequireLinks<CurrencyWaitButtonLinks>("#speedup-button");
        private Button CloseButton => GetComponent<Button>("#closeButton");

        private TextLinks Timer => RequireLinks<TextLinks>("#rewardElement#timer");

        private GameObject InteractionBlocker => GetGameObject("#interaction-blocker");

        private Coroutine _timerRoutine;
        public readonly Signal OnClose = new Signal();
        public readonly Signal OnHardSkip = new Signal();

        protected override void OnRegister()
        {
            base.OnRegister();

            // Both bindings are disposed with the view, so the buttons stop raising signals once
            // it is torn down.
            SpeedUpButton.OnClick.MapListener(OnHardSkip.Dispatch).DisposeWith(this);
            CloseButton.onClick.MapListener(OnClose.Dispatch).DisposeWith(this);
        }

        /// <summary>
        /// Runs for each timer update, so the skip price on the button follows the time left rather
        /// than a fixed quote.
        /// </summary>
        private void UpdateTimer(long timeLastsSec)
        {
            var price = UIUtils.GetWorkshopUpgradeCost(timeLastsSec);
            var skipPricesText = UIUtils.GetFormattedStringForMoney(price);

            SpeedUpButton.CurrencyView.Value.TrySetText(skipPricesText);
            Timer.Value.TrySetText(UIUtils.GetStringForSeconds(timeLastsSec));
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            // Stops the countdown so it does not keep updating or dispatch OnClose after the view
            // is removed.
            _timerRoutine.TryStop();
        }

        public virtual void SetLoading(bool isLoading)
        {
            // The blocker stops other input while the skip request is pending.
            InteractionBlocker.TrySetActive(isLoading);
            SpeedUpButton.SetWaitState(isLoading);
        }

        /// <summary>
        /// Stops any running countdown before starting a new one, so repeated calls never leave two
        /// timers feeding the same labels.
        /// </summary>
        protected void ResetTimer(long readyTime)
        {
            _timerRoutine.TryStop();
            var timerRoutine = TimerUtils.UpdateUntil(readyTime, UpdateTimer, OnClose.Dispatch);
            _timerRoutine = timerRoutine.TryStart();
        }
    }

    public abstract class AbstractWorkshopSpeedUpPopupMediator : IMediator
    {
        [Inject] private AbstractWorkshopSpeedUpPopup _view;
        [Inject] protected WorkshopService WorkshopService;
        [Inject] private IScreenManager _screenManager;
        [Inject] private IWalletService _wallet;

        /// <summary>
        /// The slot being sped up, injected under the SpeedUpSlot id; subclasses use it to find
        /// their data and build reason strings.
        /// </summary>
        [Inject(Id = WorkshopDataId.SpeedUpSlot)] protected int SlotId;

        protected abstract string CurrencyConversionReason { get; }
        protected abstract string CurrencyConversionSource { get; }

        /// <summary>
        /// One promise per mediator; a subclass's Dispatch can hand it to its command and return
        /// it.
        /// </summary>
        protected readonly Promise Promise = new Promise();

        public virtual void OnRegister()
        {
            // Closing is wired directly to the view, with bindings tied to the view's lifetime.
            _view.OnClose.MapListener(_view.Close).DisposeWith(_view);
            _view.OnHardSkip.MapListener(HardSkipHandler).DisposeWith(_view);
            UpdatePopup();
        }

        /// <summary>
        /// The chain runs wallet check, then the subclass's Dispatch, then close. Any rejection
        /// goes to SpeedupErrorHandler, and Finally clears the loading state in both outcomes.
        /// </summary>
        private void HardSkipHandler()
        {
            _view.SetLoading(true);
            _wallet.CheckEnoughMoney(GetPrice(), CurrencyConversionReason, CurrencyConversionSource,
                    FailStrategy.TryExchangeOrOpenBank)
                .Then(Dispatch)
                .Then(_view.Close)
                .Catch(SpeedupErrorHandler)
                .Finally(() => _view.SetLoading(false));
        }

        /// <summary>
        /// If the task already finished there is nothing to skip, so the popup closes instead of
        /// showing stale data.
        /// </summary>
        protected void UpdatePopup()
        {
            if (IsStillRunning())
                SetData();
            else
                _view.Close();
        }

        /// <summary>
        /// Closes the popup first, then shows an error popup whose callback opens the Garage
        /// screen.
        /// </summary>
        protected void SpeedupErrorHandler(Exception error)
        {
            _view.Close();
            UniversalPopup.CreateSimple(Localization.GetText("workshop.speedup.error"),
                    () => { _screenManager.ShowScreen(ScreensManager.Screens.Garage); },
                    "UI/Popups/Workshop/WorkshopErrorPopup");
        }

        protected abstract IPromise Dispatch();
        protected abstract CurrencyCount GetPrice();
        protected abstract void SetData();
        protected abstract bool IsStillRunning();

        public void OnRemove()
        {
        }
    }
}
