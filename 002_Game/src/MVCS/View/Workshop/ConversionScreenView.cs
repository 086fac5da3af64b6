/*
 * Runs the workshop conversion screen, where shards of one id are turned into shards of another
 * over time. Callers push state in through SetData and quotes through Apply. The view keeps the
 * WorkshopConversionData in _data, writes the chosen shard ids back into it, and sends user
 * actions out through its public signals. UpdateComponents picks one of three states (producing,
 * done or selection), and each state sets up the two slots, the slider and the button set. Slider
 * moves are snapped to steps of ten and sent out as OnChangeItemsCount, and OnConvert later sends
 * the amount from the most recent Apply.
 */
using Game.Localization;
using Game.Shards;
using GameUI;
using MVCS.Model;
using MVCS.Utils;
using MVCS.View.Gacha.Lottery.Widgets;
using MVCS.View.Workshop.Widgets;
using MVCS.View.Workshop.Widgets.WorkshopContracts;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using System;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Workshop;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop
{
    public class ConversionScreenView : ScreenView
    {
        public readonly Signal OnBack = new Signal();
        public readonly Signal OnHelp = new Signal();
        public readonly Signal ChangeSourceItem = new Signal();
        public readonly Signal ChangeTargetItem = new Signal();
        /// <summary>
        /// Carries source shard id, target shard id and the requested target amount; it is raised
        /// both by slider moves and when a selection is first prepared.
        /// </summary>
        public readonly Signal<string, string, int> OnChangeItemsCount = new Signal<string, string, int>();

        /// <summary>
        /// Sends _targetShardAmount, the amount from the latest Apply, not the slider's current
        /// position.
        /// </summary>
        public readonly Signal<string, string, int> OnConvert = new Signal<string, string, int>();
        public readonly Signal<int> OnSpeedUp = new Signal<int>();
        /// <summary>
        /// Takes an array of slot ids, but this screen only ever sends one element, the current
        /// slot.
        /// </summary>
        public readonly Signal<int[]> OnCollect = new Signal<int[]>();

        private ConvertShardButtons _buttons;
        private WorkshopBubbleWidgetController _bubbleController;

        /// <summary>
        /// Shared, mutable state: SetSource and SetTarget overwrite its shard ids, and every
        /// handler reads it directly, so SetData must run before any button, slider or reset call.
        /// </summary>
        private WorkshopConversionData _data;
        /// <summary>
        /// Written only by Apply; it stays 0 until the first quote arrives, and that 0 is what
        /// DoConvert would send.
        /// </summary>
        private int _targetShardAmount;

        private WorkshopLevelWidget WorkshopLevel => this.RequireLinks<WorkshopLevelWidget>("#levelProgress");

        private Button BackButton => this.GetComponent<Button>("#backButton");
        private Button HelpButton => this.GetComponent<Button>("#helpButton");

        private ConvertShardSlotItem SourceSlot => this.RequireLinks<ConvertShardSlotItem>("#source_slot");
        private ConvertShardSlotItem TargetSlot => this.RequireLinks<ConvertShardSlotItem>("#target_slot");

        private ConvertShardSlider Slider => this.RequireLinks<ConvertShardSlider>("#slider_panel");

        private CurrencyWaitButtonLinks ConvertButton => this.RequireLinks<CurrencyWaitButtonLinks>("#convert_button");
        private CurrencyWaitButtonLinks SpeedUpButton => this.RequireLinks<CurrencyWaitButtonLinks>("#speed_up_button");
        private Solvovel.App.Components.Links.Common.WaitButtonLinks CollectButton => this.RequireLinks<Solvovel.App.Components.Links.Common.WaitButtonLinks>("#collect_button");

        private WorkshopBubbleWidget Bubbles => this.GetComponent<WorkshopBubbleWidget>("#bubble_container");

        /// <summary>
        /// Hooks every widget to the outward signals; _buttons and _bubbleController are created
        /// here, so the suspend overrides and SetLoading depend on registration having run first.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            this.SetupButton(BackButton, OnBack);
            this.SetupButton(HelpButton, OnHelp);

            // A tap on a slot's add control is only forwarded as ChangeSourceItem or
            // ChangeTargetItem; choosing the actual shard happens outside this view.
            SourceSlot.OnAdd.SetupSignal(ChangeSourceItem.Dispatch, this);
            SourceSlot.DisposeWith(this);

            TargetSlot.OnAdd.SetupSignal(ChangeTargetItem.Dispatch, this);
            TargetSlot.DisposeWith(this);

            // Slider changes feed HandleSliderChanged, which turns the ratio into a rounded shard
            // count.
            Slider.Setup(HandleSliderChanged, this);

            ConvertButton.OnClick.MapListener(DoConvert);
            SpeedUpButton.OnClick.MapListener(DoSpeedUp);
            CollectButton.OnClick.MapListener(DoCollect);

            _buttons = new ConvertShardButtons(ConvertButton, SpeedUpButton, CollectButton);

            _bubbleController = new WorkshopBubbleWidgetController(Bubbles);
        }

        /// <summary>
        /// Passes suspend and resume through to the bubble controller so the reward bubbles follow
        /// the screen's lifecycle.
        /// </summary>
        public override void OnPreSuspend()
        {
            base.OnPreSuspend();
            _bubbleController.OnPreSuspend();
        }

        public override void Unsuspend()
        {
            base.Unsuspend();
            _bubbleController.Unsuspend();
        }

        private void DoConvert()
        {
            OnConvert.Dispatch(_data.SourceShardId, _data.TargetShardId, _targetShardAmount);
        }

        private void DoSpeedUp()
        {
            OnSpeedUp.Dispatch(_data.SlotId);
        }

        private void DoCollect()
        {
            OnCollect.Dispatch(new[] { _data.SlotId });
        }

        /// <summary>
        /// Clearing an id sets it to null, which SetSelectionState then shows as the empty add
        /// state, and the slider and convert button fall back to inactive.
        /// </summary>
        public void ResetSourceItem()
        {
            SetSource(null);
        }

        public void ResetTargetItem()
        {
            SetTarget(null);
        }

        private void HandleSliderChanged(float value)
        {
            // Slider moves are ignored while nothing can be produced, so no count request goes
            // out.
            if (!_data.CanProduce)
                return;

            var shardsToAcquire = ShardsToAcquire(value);
            // The long count is narrowed to int for the signal.
            OnChangeItemsCount.Dispatch(_data.SourceShardId, _data.TargetShardId, (int)shardsToAcquire);
        }

        /// <summary>
        /// Scales the maximum convertible target amount for the current pair by the slider ratio,
        /// then rounds it.
        /// </summary>
        private long ShardsToAcquire(float ratio)
        {
            var maxAmount = _data.MaxTargetShardsAmount(_data.SourceShardId, _data.TargetShardId);
            var resultShards = RoundShardsToAcquireNumber(maxAmount, ratio);
            return resultShards;
        }

        /// <summary>
        /// At ten or fewer the full maximum is used whatever the ratio. Above that the amount is
        /// rounded down to a multiple of ten, with a floor of ten. Example with maxAmount 57: ratio
        /// 0.5 gives 28.5, minus remainder 8.5, so 20; ratio 1 gives 50; ratio 0 gives 0, raised to
        /// 10.
        /// </summary>
        private static long RoundShardsToAcquireNumber(long maxAmount, float ratio)
        {
            if (maxAmount <= 10)
                return maxAmount;

            var amount = ratio * maxAmount;
            var remainder = amount % 10;
            var rounded = Mathf.RoundToInt(amount - remainder);
            return Math.Max(rounded, 10);
        }

        /// <summary>
        /// UpdateComponents runs first, so the ratio set by a prepared selection can then be
        /// replaced by the ratio of the last quote, but only when that quote was for the same
        /// source and target pair.
        /// </summary>
        public void SetData(WorkshopConversionData data)
        {
            _data = data;
            var lastConversionMessage = _data.LastConversionMessage;
            UpdateComponents();
            if (lastConversionMessage != null &&
                lastConversionMessage.SourceShardId == _data.SourceShardId &&
                lastConversionMessage.TargetShardId == _data.TargetShardId)
            {
                var ratio = SliderRatio(lastConversionMessage.TargetShardAmount);
                Slider.UpdateSliderValue(ratio);
            }

            WorkshopLevel.UpdateLevelProgress(_data.WorkshopLevel);
        }

        public void OnModelChanged(WorkshopChange change)
        {
            WorkshopLevel.UpdateLevelProgress(change);
            UpdateComponents();
        }

        /// <summary>
        /// Stores the quoted target amount for DoConvert. The source slot gets a negative amount to
        /// show what will be spent, and the duration is turned from seconds to milliseconds as a
        /// long.
        /// </summary>
        public void Apply(WorkshopConversionMessage info)
        {
            _targetShardAmount = info.TargetShardAmount;

            SourceSlot.UpdateSelectedState(-info.SourceShardAmount);
            TargetSlot.UpdateSelectedState(info.TargetShardAmount);
            TargetSlot.UpdateSelectedStateDuration(info.DurationSec * 1000L);

            var price = WorkshopConversionData.Price(info.PurchasePrice);
            _buttons.UpdateConvertButton(price);
        }

        /// <summary>
        /// Producing wins over done, and selection is the fallback. SetProducing also hands this
        /// method to the slider timer as its callback.
        /// </summary>
        public void UpdateComponents()
        {
            if (_data.ProducingNow)
                SetProducing();
            else if (_data.ConversionDone)
                SetDone();
            else
                SetSelection();
        }

        public void ShowBubbledReward(ContentItemInfo reward) => _bubbleController.ShowBubbledReward(reward);
        public void SetLoading(bool state) => _buttons.SetWaiting(state);

        #region elements

        private void SetSource(string shardId)
        {
            _data.SourceShardId = shardId;
            ApplySelection();
        }

        private void SetTarget(string shardId)
        {
            _data.TargetShardId = shardId;
            ApplySelection();
        }

        /// <summary>
        /// Re-runs the whole selection layout after either shard id changes.
        /// </summary>
        private void ApplySelection()
        {
            SetSelection();
        }

        /// <summary>
        /// Both slots are redrawn first. The slider and convert button only become active when
        /// production is possible and the pair yields a positive initial amount; otherwise the
        /// inactive layout is used.
        /// </summary>
        private void SetSelection()
        {
            SetSelectionState(SourceSlot, _data.SourceShardId);
            SetSelectionState(TargetSlot, _data.TargetShardId);

            var initialTargetAmount = _data.InitialTargetAmount(_data.SourceShardId, _data.TargetShardId);
            if (_data.CanProduce && initialTargetAmount > 0)
                SetPreparedSelection(initialTargetAmount);
            else
                SetInactiveSelection();
        }

        /// <summary>
        /// Switches to slider mode, enables convert, places the slider at the initial amount's
        /// ratio and asks for a quote for that amount through OnChangeItemsCount.
        /// </summary>
        private void SetPreparedSelection(int initialTargetAmount)
        {
            Slider.SetSliderMode();
            _buttons.SetConvertButton(true);

            var ratio = SliderRatio(initialTargetAmount);
            SetPreparedSlider(ratio);

            OnChangeItemsCount.Dispatch(_data.SourceShardId, _data.TargetShardId, initialTargetAmount);
        }

        /// <summary>
        /// Pins the slider at 0, disables convert and resets the selected amount on whichever slots
        /// currently hold a shard.
        /// </summary>
        private void SetInactiveSelection()
        {
            Slider.SetInactiveSliderMode(0);
            _buttons.SetConvertButton(false);

            if (_data.HasSourceShard)
                SourceSlot.UpdateSelectedState(0);

            if (_data.HasTargetShard)
                TargetSlot.UpdateSelectedState(0);
        }

        /// <summary>
        /// The source slot shows 0 in transit and the target slot shows the amount being produced.
        /// The slider becomes a progress bar timed from StartTime to ReadyTime, and the buttons
        /// switch to skip at the current SkipPrice.
        /// </summary>
        private void SetProducing()
        {
            SetProducingState(SourceSlot, _data.SourceShardId, 0);
            SetProducingState(TargetSlot, _data.TargetShardId, _data.TargetShardsAmount);

            Slider.SetBarMode();
            Slider.SetupTimer(_data.StartTime, _data.ReadyTime, UpdateComponents, this);

            _buttons.SetSkipButton();
            var skipPrice = _data.SkipPrice;
            _buttons.UpdateSkipButton(skipPrice);
        }

        /// <summary>
        /// The target slot shows the finished amount ready to collect, the slider is disabled and
        /// only the collect button is offered.
        /// </summary>
        private void SetDone()
        {
            SetProducingState(SourceSlot, _data.SourceShardId, 0);
            SourceSlot.UpdateSelectedState(0);
            TargetSlot.ShowCompletedState(_data.TargetShardId, _data.TargetShardsAmount);

            Slider.Disable();
            _buttons.SetCollectButton();
        }

        /// <summary>
        /// Maps a target amount back onto the same ten-step scale that RoundShardsToAcquireNumber
        /// uses. Example with maxAmount 57: the amount at ratio 1 is 50, so a target of 30 gives
        /// (30 - 10) / (50 - 10) = 0.5, and 50 or more gives 1.
        /// </summary>
        private float SliderRatio(int targetAmount)
        {
            var maxAmount = _data.MaxTargetShardsAmount(_data.SourceShardId, _data.TargetShardId);
            var suggestedAmount = RoundShardsToAcquireNumber(maxAmount, 1);
            return targetAmount >= suggestedAmount
                ? 1
                : (float) (targetAmount - 10) / (suggestedAmount - 10);
        }

        /// <summary>
        /// The slider is only draggable when HasOptionsToSelectCount allows it; otherwise it is
        /// shown fixed at the ratio.
        /// </summary>
        private void SetPreparedSlider(float ratio)
        {
            if (HasOptionsToSelectCount())
                Slider.UpdateSliderValue(ratio);
            else
                Slider.SetInactiveSliderMode(ratio);
        }

        /// <summary>
        /// With ten or fewer source shards there is no choice to make, matching the floor of ten
        /// used in rounding.
        /// </summary>
        private bool HasOptionsToSelectCount()
        {
            var available = _data.AvailableShards(_data.SourceShardId);
            return available > 10;
        }

        /// <summary>
        /// A null or empty id shows the slot's add state; otherwise it shows the shard with its
        /// available count and capacity.
        /// </summary>
        private void SetSelectionState(ConvertShardSlotItem slot, string shardId)
        {
            if (string.IsNullOrEmpty(shardId))
                slot.ShowAddState();
            else
                ShowSelectedState(slot, shardId);
        }

        private void ShowSelectedState(ConvertShardSlotItem slot, string shardId)
        {
            var available = _data.AvailableShards(shardId);
            var capacity = _data.ShardsCapacity(shardId);
            slot.ShowSelectedState(shardId, available, capacity);
        }

        private void SetProducingState(ConvertShardSlotItem slot, string shardId, int amount)
        {
            var available = _data.AvailableShards(shardId);
            var capacity = _data.ShardsCapacity(shardId);
            slot.ShowProducingState(shardId, available, capacity, amount);
        }

        #endregion
    }
}
