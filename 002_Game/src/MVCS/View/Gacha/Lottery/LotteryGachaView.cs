/*
 * Renders a lottery gacha screen from a GachaContainerViewModel and forwards button and card
 * events outward as signals. SetContext picks which widgets, labels and counts to show from the
 * view model's state, and it stores the end time that Update turns into a countdown every frame.
 * The coroutine methods play the card animations as waits of set length. PlayShuffleAnimation and
 * DoStartResetAnimation turn the interaction lock on, and SwapBackAnimation and
 * DoEndResetAnimation turn it off, so each pair must run in that order. A separate coroutine makes
 * a random available card blink after a random delay until StopBlinking is called.
 */
using System.Collections;
using BattleMechs.Client.Message.Gacha;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.GachaContainer;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Game.Core;
using Game.Localization;
using MVCS.View.Gacha.Lottery.Widgets;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Game.Mail;
using Solvovel.App.Components;
                                
namespace MVCS.View.Gacha.Lottery
{
    public class LotteryGachaView : GameUI.ScreenPartView
    {
        /// <summary>
        /// Hashed once so each Animator.Play call avoids hashing the state name again.
        /// </summary>
        private static readonly int ShuffleCardsAnimation   = Animator.StringToHash ("CardPositionChange");
        /// <summary>
        /// Resolved once for the class and used by Update as a format string with one placeholder,
        /// the formatted remaining time.
        /// </summary>
        private static readonly string RemainingTimeString  = Localization.GetText("gacha/lucky/end_time");

        /// <summary>
        /// Durations in seconds, each passed to WaitForSeconds by the animation coroutines below;
        /// the protected ones are the waits of the virtual coroutines that subclasses may override.
        /// </summary>
        [SerializeField] private float _initialFlipDuration     = 1;
        [SerializeField] private float _shuffleCardsDuration    = 2.5f;
        [SerializeField] private float _swapExludedBackDuraton  = .5f;
        [SerializeField] protected float _markReceivedDuration  = .5f;
        [SerializeField] protected float _minGachaOpenDuration  = 1;
        [SerializeField] protected float _rewardOpenDuration    = .5f;

        [Header("Card shine animation:")]
        [SerializeField] private float _minBlinkDuration = 2;
        [SerializeField] private float _maxBlinkDuration = 6;

        [Header("Shard Progress:")]
        [SerializeField] private float _increaseProgressAnimationDuratrion = .7f;

        /// <summary>
        /// Outgoing signals; the string-typed ones pass on the string supplied by the card, shard
        /// progress or remaining-rewards item that raised them.
        /// </summary>
        [HideInInspector] public readonly Signal OnBuyCurrency          = new Signal();
        [HideInInspector] public readonly Signal OnBack                 = new Signal();
        [HideInInspector] public readonly Signal OnStartGacha           = new Signal();
        [HideInInspector] public readonly Signal OnResetGacha           = new Signal();
        [HideInInspector] public readonly Signal<string> OnItemExcludeChanged = new Signal<string>();
        [HideInInspector] public readonly Signal<string> OnItemOpen         = new Signal<string>();
        [HideInInspector] public readonly Signal<string> OnItemInfo         = new Signal<string>();

        /// <summary>
        /// Server time in milliseconds, since Update subtracts the current server time and divides
        /// by 1000 to get seconds.
        /// </summary>
        private long _endTime;
        /// <summary>
        /// Only StopBlinking changes this, to false, so after that call TryStartBlinking never
        /// starts a routine again on this instance.
        /// </summary>
        private bool _isBlinkable = true;
        private Coroutine _blinkRoutine;

        protected LuckyGachaDataGroup CardsDataGroup => @_.RequireLinks<LuckyGachaDataGroup>("#itemsDataGroup");
        private Animator CardsAnimator => @_.GetComponent<Animator>("#itemsDataGroup");
        private GameObject InteractionLocker => @_.GetGameObject("#interactionLocker");
        private Text ActionLabel => @_.GetComponent<Text>("#actionInfoLabel");

        private CurrencyItemRenderer OpenPrice => @_.RequireLinks<CurrencyItemRenderer>("#openPrice");
        private ButtonLinks BackButton => @_.RequireLinks<ButtonLinks>("#backButton");
        private CurrencyCountButton BuyCurrencyButton => @_.RequireLinks<CurrencyCountButton>("#buyCurrencyButton");
        private ExcludeWidgetLinks ExcludeWidget => @_.RequireLinks<ExcludeWidgetLinks>("#excludeWidget");

        private RemainingRewardsWidget RemainingRewards => @_.RequireLinks<RemainingRewardsWidget>("#gameState");
        private FadeInOutAnimation InGameStateVisibilityAnimation => @_.RequireLinks<FadeInOutAnimation>("#gameState");

        private GachaInfoPanel GachaInfoPanel => @_.RequireLinks<GachaInfoPanel>("#resetInfoPanel");
        private Text TimerText => @_.GetComponent<Text>("#timer");

        private Text GachaContainerName => @_.GetComponent<Text>("#gachaContaInerName");

        private ShardProgressLinks ShardProgress => @_.RequireLinks<ShardProgressLinks>("#shardProgress");

        /// <summary>
        /// Every listener mapping and child widget is tied to this view with DisposeWith, so they
        /// are released together with it.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            BackButton               .OnClick          .MapListener (OnBack.Dispatch)                 .DisposeWith(this);
            BuyCurrencyButton        .OnClick          .MapListener (OnBuyCurrency.Dispatch)          .DisposeWith(this);
            ExcludeWidget            .OnStartGacha     .MapListener (OnStartGacha.Dispatch)           .DisposeWith(this);
            GachaInfoPanel           .OnReset          .MapListener (OnResetGacha.Dispatch)           .DisposeWith(this);

            GachaInfoPanel           .DisposeWith(this);
            // SetupCardItem runs for each card item the group sets up, wiring its signals to this
            // view's signals.
            CardsDataGroup.SetupItem(SetupCardItem);
            // The locker starts hidden; SetInteractionLock shows it during animations.
            InteractionLocker.TrySetActive(false);

            RemainingRewards         .DisposeWith(this);
            RemainingRewards.List.May(x => x.SetupItem(SetupRemainingReawrdsItem));

            ShardProgress            .DisposeWith(this);
            // Shard progress animates its increases over this many seconds.
            ShardProgress.SetAnimationTime(_increaseProgressAnimationDuratrion);
            ShardProgress.OnInfoClick.MapListener(OnItemInfo.Dispatch).DisposeWith(this);
        }

        private void OnDisable()
        {
            CardsDataGroup.Items.ForEach(x => x.ResetAnimation());
        }

        private void SetupRemainingReawrdsItem(GachaRewardItem item)
        {
            item.OnInfo.MapListener(OnItemInfo.Dispatch).DisposeWith(this);
        }

        /// <summary>
        /// Card events are forwarded unchanged, and the card is disposed together with the view.
        /// </summary>
        private void SetupCardItem(LotteryGachaRewardItem item)
        {
            item.OnItemExclude.MapListener(OnItemExcludeChanged.Dispatch).DisposeWith(this);
            item.OnItemOpen   .MapListener(OnItemOpen.Dispatch)          .DisposeWith(this);
            item.OnItemInfo   .MapListener(OnItemInfo.Dispatch)          .DisposeWith(this);

            item.DisposeWith(this);
        }

        /// <summary>
        /// Reads CurrentState once and drives every widget from it; the switch handles only
        /// ExcludeItems, FirstRun and Run, so any other state changes no label, price or counts
        /// here.
        /// </summary>
        public virtual void SetContext(GachaContainerViewModel viewModel)
        {
            var viewState = viewModel.CurrentState;
            // Kept for Update, which counts down to this moment.
            _endTime = viewModel.EndTime;

            GachaContainerName.text     = Localization.GetText(viewModel.ContainerName);
            BuyCurrencyButton.SetCurreny(viewModel.OpenPrice);
            CardsDataGroup.SetData(viewModel.Rewards);
            ExcludeWidget.SetVisible(viewState == LuckyGachaViewState.ExcludeItems);

            InGameStateVisibilityAnimation.TrySetVisible(viewState == LuckyGachaViewState.FirstRun || viewState == LuckyGachaViewState.Run);

            // In FirstRun with an ExcludeCount of 0, the info panel is given ExcludeItems while
            // every other widget uses FirstRun; for example FirstRun with ExcludeCount 2 passes
            // FirstRun unchanged.
            var panelState = viewState;
            if (viewState == LuckyGachaViewState.FirstRun && viewModel.ExcludeCount == 0)
                panelState = LuckyGachaViewState.ExcludeItems;
            GachaInfoPanel.SetState(panelState, viewModel.IsMainReceived, viewModel.ViewType);
            OpenPrice.ActivateState(viewState != LuckyGachaViewState.ExcludeItems, viewModel.OpenPrice);

            switch (viewState)
            {
                case LuckyGachaViewState.ExcludeItems:
                    // An ExcludeCount of zero or less means nothing can be excluded, so the label
                    // shows the all-rewards text instead of the exclude instruction.
                    var locKey = viewModel.ExcludeCount <= 0 ? "gacha/lucky/action_all_rewards" : "gacha/lucky/action_exclude_cards";
                    ActionLabel.TrySetText (Localization.GetText(locKey));
                    SetExcludeCount(viewModel.NumExcluded, viewModel.ExcludeCount);
                    break;

                case LuckyGachaViewState.FirstRun:
                case LuckyGachaViewState.Run:
                    ActionLabel.TrySetText(Localization.GetText("gacha/lucky/action_choose_card"));
                    GachaInfoPanel.SetPrice(viewModel.ResetPrice);
                    // The count passed is the total number of rewards minus the excluded ones; 9
                    // rewards with 3 excluded gives 6.
                    SetRemaining(viewModel.RemainingItems, viewModel.Rewards.Count - viewModel.ExcludeCount);
                    break;
            }

            ShardProgress.ActivateState(viewModel.MainShardRewardInfo);
        }

        /// <summary>
        /// Stops any running blink routine first, so repeated calls never leave two blink loops
        /// running.
        /// </summary>
        public void TryStartBlinking()
        {
            _blinkRoutine.May(ApplicationContext.CoroutineRunner.Stop);
            if (_isBlinkable)
                _blinkRoutine = ApplicationContext.CoroutineRunner.Start(DoStartBlinking());
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            _blinkRoutine.May(ApplicationContext.CoroutineRunner.Stop);
        }

        public void StopBlinking()
        {
            _isBlinkable = false;
            _blinkRoutine.May(ApplicationContext.CoroutineRunner.Stop);
        }

        /// <summary>
        /// The flag is checked once per cycle, so clearing it ends the loop after the current wait
        /// and blink.
        /// </summary>
        private IEnumerator DoStartBlinking()
        {
            while (_isBlinkable)
            {
                var waitTime = UnityEngine.Random.Range(_minBlinkDuration, _maxBlinkDuration);
                yield return new WaitForSeconds(waitTime);

                BlinkRandomItem();
            }
        }

        private void BlinkRandomItem()
        {
            // Only cards whose status is "AVAILABLE" can be picked to blink.
            var receivedCardItems = CardsDataGroup.Items.Filter(x => x.Data.Status == "AVAILABLE");
            var item = receivedCardItems.GetRandomWithSeed();
            item.May(x => x.Blink());
        }

        public void UpdateShardProgress(ShardRewardInfo shardInfo)
        {
            ShardProgress.ActivateState(shardInfo);
        }

        public void UpdateReward(LuckyGachaRewardData item)
        {
            // Finds the card by comparing reward Ids; both messages are cast to
            // CommonRewardMessage, so a message of any other type throws an InvalidCastException
            // here.
            var card = CardsDataGroup.GetItem(x => ((CommonRewardMessage)x.Data.Message).Id == ((CommonRewardMessage)item.Message).Id);
            card.May(x => x.SetData(item));
        }

        /// <summary>
        /// Finds the card by its position in the group instead of by reward Id.
        /// </summary>
        public void UpdateReward(int selectedIndex, LuckyGachaRewardData receivedReward)
        {            
            var card = CardsDataGroup.Items.GetSafe(selectedIndex);
            card.May(x => x.SetData(receivedReward));
        }

        public void SetExcludeCount(int current, int total)
        {
            ExcludeWidget.SetCount(current, total);
        }

        /// <summary>
        /// Runs every frame. Integer division truncates toward zero, so 125400 ms left shows 125
        /// seconds, and up to 999 ms past the end still gives 0 and shows the timer. After that the
        /// value is negative, the text is left unchanged, and the last shown value stays on screen.
        /// </summary>
        protected virtual void Update()
        {
            var timeNow = ServerTimeUtils.currentServerTime;
            var timeDown = (_endTime - timeNow) / 1000;
            var shouldBeVisible = timeDown >= 0;
            if (shouldBeVisible)
            {
                var stringForSeconds = UIUtils.GetStringForSeconds(timeDown);
                var result = string.Format(RemainingTimeString, stringForSeconds);
                TimerText.TrySetText(result);
            }
        }

        public virtual void SetRemaining(System.Collections.Generic.List<LuckyGachaRewardData> remainingItems, int itemsCount)
        {
            RemainingRewards.SetRewards(remainingItems, itemsCount);
        }

        /// <summary>
        /// Shows or hides the blocking object and also posts a LockResourceMailMessage carrying the
        /// same flag.
        /// </summary>
        public void SetInteractionLock(bool isLocked)
        {
            InteractionLocker.TrySetActive(isLocked);

            var mailMessage = new LockResourceMailMessage(isLocked);
            MailMessenger.AddMessageToInbox(mailMessage);
        }

        /// <summary>
        /// Leaves the lock on; SwapBackAnimation releases it. With the defaults this runs 1 + 2.5 =
        /// 3.5 seconds: all cards flip face down, the shuffle plays, and then only "AVAILABLE"
        /// cards show their price.
        /// </summary>
        public IEnumerator PlayShuffleAnimation()
        {
            SetInteractionLock(true);

            ExcludeWidget.VisibilityAnimation.AnimateVisibility(false);
            GachaInfoPanel.VisibilityAnimation.AnimateVisibility(false);

            CardsDataGroup.Items.ForEach(x => x.FlipBack());
            yield return new WaitForSeconds(_initialFlipDuration);

            CardsAnimator.Play(ShuffleCardsAnimation);
            yield return new WaitForSeconds(_shuffleCardsDuration);

            CardsDataGroup.Items.ForEach(x => (x.Data.Status == "AVAILABLE").May(x.ShowPrice));
        }

        /// <summary>
        /// Brings the in-game widgets back and turns face up only cards that are not "AVAILABLE",
        /// so the cards still in play stay face down. It then waits and releases the lock.
        /// </summary>
        public IEnumerator SwapBackAnimation()
        {
            InGameStateVisibilityAnimation.AnimateVisibility(true);
            GachaInfoPanel.VisibilityAnimation.AnimateVisibility(true);

            CardsDataGroup.Items.ForEach(x => (x.Data.Status != "AVAILABLE").May(x.FlipOpen));
            yield return new WaitForSeconds(_swapExludedBackDuraton);

            SetInteractionLock(false);
        }

        public virtual IEnumerator DoStartResetAnimation()
        {
            // The lock set here is released at the end of DoEndResetAnimation.
            SetInteractionLock(true);

            InGameStateVisibilityAnimation.AnimateVisibility(false);
            GachaInfoPanel.VisibilityAnimation.AnimateVisibility(false);

            CardsDataGroup.Items.ForEach(x => x.HidePrice());
            // After SwapBackAnimation only the non-"AVAILABLE" cards are face up, so only those
            // are flipped back before the shuffle.
            CardsDataGroup.Items.ForEach(x => (x.Data.Status != "AVAILABLE").May(x.FlipBack));
            yield return new WaitForSeconds(_initialFlipDuration);

            CardsAnimator.Play(ShuffleCardsAnimation);
            yield return new WaitForSeconds(_shuffleCardsDuration);
        }

        /// <summary>
        /// Ends the reset by showing the exclude widget again and turning every card face up before
        /// unlocking.
        /// </summary>
        public virtual IEnumerator DoEndResetAnimation()
        {
            ExcludeWidget.VisibilityAnimation.AnimateVisibility(true);
            GachaInfoPanel.VisibilityAnimation.AnimateVisibility(true);

            CardsDataGroup.Items.ForEach(x => x.FlipOpen());
            yield return new WaitForSeconds (_swapExludedBackDuraton);

            SetInteractionLock(false);
        }

        /// <summary>
        /// Waits at least _minGachaOpenDuration after starting the card's open animation, so the
        /// opening never appears shorter than that.
        /// </summary>
        public virtual IEnumerator StartGachaOpenAnimation(int rewardIndex, bool isLast)
        {
            CardsDataGroup.Items.GetSafe(rewardIndex).May(x => x.StartOpen());
            yield return new WaitForSeconds(_minGachaOpenDuration);
        }

        public virtual IEnumerator FinishGachaOpenAnimation(int rewardIndex)
        {
            // Hides the price before revealing the reward on the same card.
            CardsDataGroup.Items.GetSafe(rewardIndex).May(x => x.HidePrice());
            CardsDataGroup.Items.GetSafe(rewardIndex).May(x => x.OpenReward());
            yield return new WaitForSeconds(_rewardOpenDuration);
        }

        public virtual IEnumerator MarkRewardAsReceivedAnimation(int rewardIndex)
        {
            // Uses the indexer directly rather than GetSafe, so rewardIndex must point to an
            // existing card.
            CardsDataGroup.Items[rewardIndex].MarkReceived();
            yield return new WaitForSeconds(_markReceivedDuration);
        }

        /// <summary>
        /// By default this only waits one frame; subclasses can override it to pause on a reward.
        /// </summary>
        public virtual IEnumerator StopOnReward(int index) { yield return null; }
    }
}
