/*
 * Connects the gacha screen's view to the happening service, the wallet and the screen manager. On
 * registration it maps each view signal to a handler and pushes the container's price and end time
 * into the view. An open request first runs a wallet check. It then runs the server spin request
 * and the view's open animation side by side. Only after both settle does it hide the splash,
 * require a received reward, withdraw the price, show the rewards, apply them and swap in the
 * container the response returns. _receivedReward is the shared state: it is set by the spin
 * response, read by the skip and animation-complete handlers to tell whether the response has
 * arrived, and cleared when the flow ends.
 */
using System;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha;
using DefaultNamespace;
using Game;
using Game.Localization;
using Game.Mail;
using GameUI;
using MVCS.Controller;
using MVCS.Model;
using MVCS.Services;
using MVCS.Services.Happenings.Containers;
using MVCS.Services.Player;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using RSG;
using UnityEngine;
using Zenject;
using GenericRewardPopup = MVCS.View.Gacha.GenericRewardPopup.GenericRewardPopup;

namespace MVCS.View.Gacha.NewGacha
{
    public class NewGachaMediator : IMediator
    {
        /// <summary>
        /// Passed as the analytics argument to the wallet check and the reward popups.
        /// </summary>
        private const string AnalitycsTag = "FIXED_LIST_GACHA";
        [Inject] private NewGachaView _view;
        [Inject] private LuckyHappening _happening;
        [Inject] private BuyCurrencySignal _buyCurrencySignal;
        [Inject] private IScreenManager _screenManager;
        [Inject] private IWalletService _wallet;

        /// <summary>
        /// Injected by id at start, then replaced after every open by the container that comes back
        /// with the reward.
        /// </summary>
        [Inject(Id = LuckyHappeningKeys.LuckyContainer)]
        private GachaContainerSettings _container;

        /// <summary>
        /// Price of a single open; wallet checks and withdrawals multiply it by the chosen count.
        /// </summary>
        private CurrencyCount _openPrice;
        private bool _isTimesUp;
        /// <summary>
        /// Null until a spin response arrives and null again after FinishRewardFlow.
        /// </summary>
        private PlayerRewardMessage _receivedReward;

        public void OnRegister()
        {
            _view.OnInfo.MapListener(InfoHandler);
            _view.OnBuyCurrency.MapListener(BuyCurrenyHandler);
            _view.OnHistory.MapListener(HistoryHandler);
            _view.OnShown.MapListener(UpdateResourcePanel);
            _view.OnTimesUp.MapListener(TimesUpHandler);
            _view.OnOpen.MapListener(OpenHandler);
            _view.OnSkip.MapListener(SkipAnimationHandler);
            _view.OnAnimationComplete.MapListener(AnimationCompleteHandler);
            UpdateView();
        }

        private void TimesUpHandler()
        {
            _isTimesUp = true;
            UpdateResourcePanel();
        }

        private void UpdateResourcePanel()
        {
            // The panel is set up for the open price's currency, with the second setup argument
            // true until the view's timer has run out.
            MailMessenger.AddMessageToInbox(new SetupGenericCurrenciesPanelMailMessage(true,
                new GenericCurrencySetup(_openPrice.CurrencyType, !_isTimesUp)));
        }

        private void UpdateView()
        {
            // Re-read on every UpdateView, so a container replaced after an open also updates the
            // price and the timer.
            _openPrice = (CurrencyCount) _container.OpenPrice;
            _view.SetData(_openPrice, _container.ToTime);
            UpdateResourcePanel();
        }

        #region Signal Handlers

        private void HistoryHandler()
        {
            // The success handler hides this splash again; a failed request goes to
            // NetworkErrorHandler, which shows the loading-error popup.
            _screenManager.ChangeLoadingSplashVisibility(true);

            _happening.GetRewardHistory(_happening.Settings.OriginPresetType, _container.Id)
                .Catch(NetworkErrorHandler)
                .Done(GetRewardHistorySuccess);
        }

        private void GetRewardHistorySuccess(RewardItemsMessage history)
        {
            _screenManager.ChangeLoadingSplashVisibility(false);
            // An empty history shows a simple text popup instead of the reward list.
            if (history.Items.Count > 0)
                RewardsInfoPopup.CreateRewardInfo(history.Items,
                    Localization.Localize("events/gacha/history"), AnalitycsTag,
                    Localization.Localize("events/lunar19/gacha_history"));
            else
                UniversalPopup.CreateSimple(Localization.GetText("events/newyear/history_empty"));
        }

        private void BuyCurrenyHandler()
        {
            _buyCurrencySignal.Dispatch(_openPrice.CurrencyType, "FIXED_LIST_GACHA/buy-button");
        }

        private void OpenHandler(int count)
        {
            // The check covers the whole batch, e.g. price 100 and count 10 checks 1000. The fail
            // strategy lets the wallet try an exchange or open the bank, and the open only starts
            // once the check completes.
            _wallet.CheckEnoughMoney(_openPrice * count, "FIXED_LIST_GACHA/open", AnalitycsTag,
                    FailStrategy.TryExchangeOrOpenBank)
                .Done(() => { DoOpenReward(count); });
        }

        //Send request on server and start animations when response is received
        private void DoOpenReward(int count)
        {
            // The spin result and the animation must both finish first. If the animation ended
            // before the response, AnimationCompleteHandler has shown the splash, which is hidden
            // here. A null reward rejects the chain, so nothing is withdrawn, shown or applied.
            RequestOpenAndAnimate(count)
                .Then(() => _screenManager.ChangeLoadingSplashVisibility(false))
                .Then(() => _receivedReward == null
                    ? Promise.Rejected(new Exception("Gacha open request failed"))
                    : Promise.Resolved())
                .Then(() => _wallet.Withdraw(_openPrice * count))
                .Then(ShowRewards)
                .Then(FinishRewardFlow);
        }

        /// <summary>
        /// Promise.All joins the spin request and the view's animation. The spin branch stores the
        /// reward and sends errors to the popup handler. Its last Then turns the result into a
        /// plain promise so it can be combined with the animation promise.
        /// </summary>
        private IPromise RequestOpenAndAnimate(int count)
        {
            return Promise.All(_happening.Spin(null, _container.Id, null, count).CancelWith(_view)
                    .Then(x => _receivedReward = x)
                    .Catch(NetworkErrorHandler)
                    .Then(x => Promise.Resolved()),
                _view.ShowReward());
        }

        private void FinishRewardFlow()
        {
            // The reward is applied, then the container is replaced, which refreshes price and
            // timer. The reward is cleared last so skip and completion handlers see no pending
            // result.
            _wallet.Apply(_receivedReward);
            UpdateContainer(_receivedReward.OverrideContainer);
            _receivedReward = null;
        }
        
        // Skip animation
        private void SkipAnimationHandler()
        {
            // Skipping is only allowed once the response is in, so the animation cannot be cut
            // short before there are rewards to show.
            if (_receivedReward != null)
                _view.SkipAnimation();
        }

        private void AnimationCompleteHandler()
        {
            // The animation ended with no response yet, so the splash covers the wait;
            // DoOpenReward hides it once both parts finish.
            if (_receivedReward == null)
                _screenManager.ChangeLoadingSplashVisibility(true);
        }

        private void ShowRewards()
        {
            // More than one reward shows a list popup whose title is formatted with the count;
            // otherwise the single reward at index 0 gets its own popup. Either popup resets the
            // animation when closed.
            var isMultipleReward = _receivedReward.May(x => x.Rewards.Count > 1);
            if (isMultipleReward)
            {
                var rewards = _receivedReward.Rewards;
                var title = Localization.LocalizeFormat("events/lunar19/gacha_10", _receivedReward.Rewards.Count);
                var toolTip = Localization.Localize("events/lunar19/gacha_history");
                RewardsInfoPopup.CreateRewardInfo(rewards, title, null, toolTip, null, _view.ResetAnimation);
            }
            else
                GenericRewardPopup.GenericRewardPopup.Create(_receivedReward.Rewards[0], closeAction: _view.ResetAnimation);
        }

        /// <summary>
        /// update data in view and in description popup
        /// </summary>
        private void UpdateContainer(GachaContainerSettings overrideContainer)
        {
            _container = overrideContainer;
            UpdateView();
        }

        private void InfoHandler()
        {
            // The info popup lists the rewards of the current container, which may already be the
            // one replaced after an open.
            var reward = _container.Rewards;
            var title = Localization.Localize("event/lunar19/gacha_head");
            var analytics = AnalitycsTag;
            var description = Localization.Localize("event/lunar19/gacha_desc");

            RewardsInfoPopup.CreateRewardInfo(reward, title, analytics, null, description);
        }

        #endregion

        private void NetworkErrorHandler(Exception obj)
        {
            // The error popup gets the view's OnBackPressed as its second argument.
            UniversalPopup.CreateSimple(Localization.GetText("Loading error"), _view.OnBackPressed);
        }

        public void OnRemove()
        {
        }
    }
}
