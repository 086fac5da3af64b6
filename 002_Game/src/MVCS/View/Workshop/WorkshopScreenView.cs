/*
 * Presents the workshop screen and turns clicks from its child widgets into screen-level signals
 * that a mediator can listen to. On registration it wires the back and help buttons, every slot
 * item's events, and the conversion and shard-storage widgets, tying each subscription's lifetime
 * to the view. Collect requests from slots are batched: slot IDs gather in a list and are
 * dispatched together once no new slot has been added for a configured threshold. Data arrives
 * through SetData or the lighter LiteUpdateView, while reward bubbles and suspend/resume are
 * delegated to a bubble controller built during registration.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using DG.Tweening;
using GameUI;
using MVCS.Model;
using MVCS.Services;
using MVCS.View.Workshop.Widgets;
using MVCS.View.Workshop.Widgets.WorkshopContracts;
using Solvovel.App.Components.Common;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using JetBrains.Annotations;
using Scripts.Utils;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace MVCS.View.Workshop {
    public class WorkshopScreenView : ScreenView {
        public readonly Signal OnBack = new Signal();
        public readonly Signal OnHelp = new Signal();
        public readonly Signal GoToConversion = new Signal();
        public readonly Signal GoToShardStorage = new Signal();
        public readonly Signal<int> OnCancelProduction = new Signal<int>();
        public readonly Signal<int> OnSlotSpeedUp = new Signal<int>();
        /// <summary>
        /// Carries a batch of slot IDs gathered by the collect throttle rather than one ID per
        /// click.
        /// </summary>
        public readonly Signal<List<int>> OnSlotCollect = new Signal<List<int>>();
        public readonly Signal<int> EmptySlot = new Signal<int>();
        public readonly Signal<WorkshopSlotData> SelectContract = new Signal<WorkshopSlotData>();
        public readonly Signal<WorkshopComponentData, int> OnRunContract = new Signal<WorkshopComponentData, int>();

        private Button HelpButton => this.GetComponent<Button>("#helpButton");
        private WorkshopLevelWidget WorkshopLevel => this.RequireLinks<WorkshopLevelWidget>("#levelProgress");
        private Button BackButton => this.GetComponent<Button>("#backButton");
        private WorkShopSlotDataGroup Slots => this.RequireLinks<WorkShopSlotDataGroup>("#slot-data-group");
        private WorkshopBubbleWidget Bubbles => this.GetComponent<WorkshopBubbleWidget>("#bubble-container");
        private GameObject SlotLocked => this.GetGameObject("#slot-locked");
        private WorkshopConversionBlock ConversionBlock =>
            this.RequireLinks<WorkshopConversionBlock>("#conversionBlock");
        private ShardStorageButtonWidget ShardStorageButton =>
            this.RequireLinks<ShardStorageButtonWidget>("#shardStorage");

        /// <summary>
        /// Supplies RequestThreshold, the quiet period the collect batch waits after its latest new
        /// slot before it is sent.
        /// </summary>
        [SerializeField]
        private WorkshopBubbleAnimationParams _workshopBubbleParams;
        /// <summary>
        /// Handle of the pending batch timer; it is stopped and replaced each time a new slot joins
        /// the batch.
        /// </summary>
        private Coroutine _slotCollectThresholdRoutine;
        private WorkshopBubbleWidgetController _bubbleController;

        /// <summary>
        /// Slot IDs waiting to be sent in the next OnSlotCollect batch; emptied right after each
        /// dispatch.
        /// </summary>
        private readonly List<int> _slotToCollect = new List<int>();

        protected override void OnRegister() {
            base.OnRegister();

            BackButton.onClick.MapListener(OnBack.Dispatch).DisposeWith(this);
            HelpButton.onClick.MapListener(OnHelp.Dispatch).DisposeWith(this);
            
            Slots.DisposeWith(this);
            // Each SetupItem callback subscribes one slot event and re-dispatches it through this
            // view's own signal, so listeners never deal with individual slot widgets.
            Slots.SetupItem(item => {
                item.OnSlotSpeedUp.MapListener((int val) => OnSlotSpeedUp.Dispatch(val)).DisposeWith(this);
            });
            
            Slots.SetupItem(item => {
                // Collect goes through the batching handler instead of being forwarded straight
                // away like the other slot events.
                item.OnSlotCollect.MapListener(SlotCollectHandler).DisposeWith(this);
            });
            
            Slots.SetupItem(item => {
                item.EmptySlot.MapListener(SetEmptySlot).DisposeWith(this);
            });
            
            Slots.SetupItem(item => {
                item.OnRunContract.MapListener((WorkshopComponentData datum, int slot) => OnRunContract.Dispatch(datum, slot)).DisposeWith(this);
            });

            Slots.SetupItem(item => 
                item.OnSelectContract.MapListener((WorkshopSlotData datum) => SelectContract.Dispatch(datum)).DisposeWith(this));

            Slots.SetupItem(item => item.OnCancelProduction.MapListener(x => OnCancelProduction.Dispatch(x)).DisposeWith(this));

            ConversionBlock.GoToConversionScreen.MapListener(GoToConversion.Dispatch).DisposeWith(this);
            ShardStorageButton.GoToShardStorageScreen.MapListener(GoToShardStorage.Dispatch).DisposeWith(this);

            ConversionBlock.DisposeWith(this);
            ShardStorageButton.DisposeWith(this);

            // Created last; OnPreSuspend and Unsuspend call into it, so they rely on registration
            // having run first.
            _bubbleController = new WorkshopBubbleWidgetController(Bubbles);
        }

        public override void OnPreSuspend() {
            base.OnPreSuspend();
            _bubbleController.OnPreSuspend();
        }

        public override void Unsuspend() {
            base.Unsuspend();
            _bubbleController.Unsuspend();
        }

        protected override void OnRemove() {
            base.OnRemove();
            // Stops a batch still waiting, so no collect fires after the view is removed; IDs
            // still queued at that point are not sent.
            _slotCollectThresholdRoutine.TryStop();
        }

        private void SlotCollectHandler(int slotId) {
            // A slot already in the pending batch is ignored and, unlike a new slot, does not
            // restart the timer.
            var shouldBeIncludedInCollectFlow = !_slotToCollect.Contains(slotId);
            shouldBeIncludedInCollectFlow.May(() => { IncludeToCollectFlow(slotId); });
        }

        private void SetEmptySlot(int slotId) {
            EmptySlot.Dispatch(slotId);
        }

        private void IncludeToCollectFlow(int slotId) {
            _slotToCollect.Add(slotId);
            // Restarting the timer on each new slot makes the threshold count from the latest
            // addition: if slot 3 is added and slot 5 follows before the threshold elapses, one
            // batch [3, 5] is sent a full threshold after slot 5 arrived.
            _slotCollectThresholdRoutine.TryStop();
            var routine = TimerUtils.WaitFor(_workshopBubbleParams.RequestThreshold, ThresholdCollectHandler);
            _slotCollectThresholdRoutine = CoroutineUtils.TryStart(routine);
        }

        private void ThresholdCollectHandler() {
            // Listeners get the batched IDs, after which the list is cleared so the next batch
            // starts empty.
            OnSlotCollect.Dispatch(_slotToCollect);
            _slotToCollect.Clear();
        }

        /// <summary>
        /// Replaces all slot data and the level progress from the full model, unlike
        /// LiteUpdateView.
        /// </summary>
        public void SetData(IWorkshopModel workshopData) {
            Slots.SetData(workshopData.Slots);
            WorkshopLevel.UpdateLevelProgress(workshopData);
        }

        public void SetSlotLoading(int slot) {
            Slots.SetLoading(slot);
        }

        public void SetupShardsButton(int availableCount) {
            ShardStorageButton.Setup(availableCount);
        }

        public void SetupConversionBlock(bool isAvailable, WorkshopSlotData closesReadySlot) {
            // Setup reads the ready slot only when the block is shown; visibility is set either
            // way, so passing false simply hides the block.
            if (isAvailable) {
                ConversionBlock.Setup(closesReadySlot);
            }
            ConversionBlock.SetVisible(isAvailable);
        }

        /// <summary>
        /// Applies a partial change: level progress is always refreshed, but slots are only rebuilt
        /// when the change carries some, so a null or empty slot list leaves the current slots as
        /// they are.
        /// </summary>
        public void LiteUpdateView(WorkshopChange change) {
            WorkshopLevel.UpdateLevelProgress(change);
            if (!change.Slots.IsNullOrEmpty()) {
                Slots.SetData(change.Slots);
            }
        }
        
        public void ShowBubbledReward(ContentItemInfo reward) {
            _bubbleController.ShowBubbledReward(reward);
        }

        /// <summary>
        /// Shows or hides the #slot-locked object; the slot items themselves are not touched.
        /// </summary>
        public void LockSlots(bool isLocked) {
            SlotLocked.TrySetActive(isLocked);
        }
    }
}
