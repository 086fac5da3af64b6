/*
 * Renders one workshop slot as exactly one of six mutually exclusive views: loading, in progress,
 * ready to collect, order or retry, empty, or locked. The view is picked from the slot data's
 * state. SetData stores the slot data and ResolveItemState picks the view from it. The nested link
 * classes fill each view from the same slot data. Button clicks and timer completion are turned
 * into slot-id signals for a mediator to handle. The widget only redraws when SetData is called
 * again or when the running timer finishes. SetLoading shows only the loader until the next
 * resolve.
 */
using System;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Workshop;
using DG.Tweening;
using Game.Core;
using Game.Localization;
using GameUI;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.MVCS.View;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Solvovel.UI.RedSheet;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using MVCS.Controller.Workshop;
using MVCS.Model;
using MVCS.Services.Player;
using PS.Common.Logging;
using GameUI.UI_3._0.CommonLinks;
using Settings;

namespace MVCS.View.Workshop.Widgets
{
    /// <summary>
    /// Each handler reads _data when it fires, so SetData must have run before the user can click
    /// anything.
    /// </summary>
    public class WorkShopSlotItem : LinkNode, IItemRenderer<WorkshopSlotData>, IDisposable
    {
        private WorkshopSlotData _data;
        // signals
        public readonly Signal<WorkshopComponentData, int> OnRunContract = new Signal<WorkshopComponentData, int>();
        public readonly Signal<int> OnSlotSpeedUp = new Signal<int>();
        public readonly Signal<int> OnSlotCollect = new Signal<int>();
        public readonly Signal<int> OnCancelProduction = new Signal<int>();
        public readonly Signal<int> EmptySlot = new Signal<int>();
        public readonly Signal<WorkshopSlotData> OnSelectContract = new Signal<WorkshopSlotData>();

        #region links
        private RunningStateLinks RunningState { get { return RequireLinks<RunningStateLinks>("#running-state"); } }
        private OrderStateLinks OrderState { get { return RequireLinks<OrderStateLinks>("#order-state"); } }
        private ButtonLinks EmptyState { get { return RequireLinks<ButtonLinks>("#empty-state"); } }
        private TutorialTarget TutorialTarget { get { return GetComponent<TutorialTarget>("#empty-state#tutorial-target"); } }
        private TextLinks LockState { get { return RequireLinks<TextLinks>("#lock-state"); } }
        private ReadyStateLinks ReadyState { get { return RequireLinks<ReadyStateLinks>("#ready-state"); } }
        private GameObject LoadingState { get { return GetGameObject("#loading-state"); } }

        #endregion links

        protected override void OnInitialize()
        {
            base.OnInitialize();

            RunningState.DisposeWith(this);
            // The lambda reads _data.SlotId at click time, not at subscribe time, so it always
            // sends the current slot.
            RunningState.SpeedUpButton.onClick.MapListener(() => OnSlotSpeedUp.Dispatch(_data.SlotId)).DisposeWith(this);
            ReadyState.CollectButton.OnClick.MapListener(SlotCollectHandler).DisposeWith(this);
            RunningState.OnTimer.MapListener(TimerCompleteHandler).DisposeWith(this);
            RunningState.CloseButton.OnClick.MapListener(CancelProduction).DisposeWith(this);
            OrderState.CloseButton.OnClick.MapListener(SetEmptySlot).DisposeWith(this);
            OrderState.ProduceButton.OnClick.MapListener(ProduceButtonHandler).DisposeWith(this);
            EmptyState.OnClick.MapListener(SelectContract).DisposeWith(this);
        }

        /// <summary>
        /// Sends both the component data and the slot id, because producing needs to know what to
        /// build and where to build it.
        /// </summary>
        private void ProduceButtonHandler()
        {
            OnRunContract.Dispatch(_data.ComponentData, _data.SlotId);
        }
        
        private void SlotCollectHandler()
        {
            // Puts the button into its wait state to block repeat collects.
            // ReadyStateLinks.SetData clears the wait state when fresh data arrives.
            ReadyState.CollectButton.SetWaitState(true);
            OnSlotCollect.Dispatch(_data.SlotId);
        }


        /// <summary>
        /// Calls GetSlotState again on the same data. This lets the slot leave InProgress when its
        /// timer ends without waiting for new data.
        /// </summary>
        private void TimerCompleteHandler()
        {
            ResolveItemState();
        }

        public void SetData(WorkshopSlotData data)
        {
            _data = data;
            ResolveItemState();
        }

        private void ResolveItemState()
        {
            // Only one of the comparisons below can be true for a given state, so at most one
            // state view is activated.
            var state = _data.GetSlotState();

            // Hides the loader shown by SetLoading. Any resolve, whether from SetData or the
            // timer, ends the loading look.
            LoadingState.TrySetActive(false);

            // Stops the timer before picking a state, whatever the new state is. Only
            // RunningStateLinks.SetData sets the timer up again, so a finished or replaced slot
            // never keeps counting.
            RunningState.StopTimer();
            RunningState.ActivateState(state == WorkshopSlotData.SlotState.InProgress, _data);
            ReadyState.ActivateState(state == WorkshopSlotData.SlotState.Collect, _data);
            OrderState.ActivateState(state == WorkshopSlotData.SlotState.Retry, _data);
            EmptyState.VisibleWith(state == WorkshopSlotData.SlotState.Empty, ActivateEmptyState, _data.SlotId);
            LockState.VisibleWith(state == WorkshopSlotData.SlotState.Locked, ActivateLockState, _data.AvailableFromLevel);
        }

        /// <summary>
        /// Only toggles the tutorial marker. The empty view needs no other filling.
        /// </summary>
        private void ActivateEmptyState(TextLinks view, int slotId)
        {
            TutorialTarget.TrySetActive(_data.SupportTutorialTarget);
        }

        private void ActivateLockState(TextLinks view, int availableFromLevel)
        {
            // Puts the required level into the localized format string and upper-cases the result.
            view.Value.TrySetText(Localization.LocalizeFormat("workshop_level_req", availableFromLevel).ToUpper());
        }

        private void SetEmptySlot()
        {
            EmptySlot.Dispatch(_data.SlotId);
        }

        private void CancelProduction()
        {
            OnCancelProduction.Dispatch(_data.SlotId);
        }

        private void SelectContract()
        {
            OnSelectContract.Dispatch(_data);
        }

        /// <summary>
        /// Hides every state view, not just the current one, so only the loader is visible until
        /// the next ResolveItemState.
        /// </summary>
        public void SetLoading()
        {
            LoadingState.TrySetActive(true);
            RunningState.SetVisible(false);
            ReadyState.SetVisible(false);
            OrderState.SetVisible(false);
            EmptyState.SetVisible(false);
            LockState.SetVisible(false);
        }

        public void Dispose()
        {
            this.DisposeBy();
        }


        #region links classes

        /// <summary>
        /// Shared filler for the state views: sets the reward icon, amount and name from a shard id
        /// and amount.
        /// </summary>
        private abstract class BaseStateLinks : LinkNode, IItemRenderer<WorkshopSlotData>, IDisposable
        {
            private ContentItemInfoRenderer Reward { get { return RequireLinks<ContentItemInfoRenderer>("#reward"); } }
            private Text RewardValue { get { return GetComponent<Text>("#reward#value"); } }
            private Text Name { get { return GetComponent<Text>("#name"); } }
            /// <summary>
            /// Set at the start of SetData, before the virtual ShardId and ShardAmount are read,
            /// because overrides in subclasses read it.
            /// </summary>
            protected WorkshopSlotData Data;

            /// <summary>
            /// Virtual because base SetData reads it. Overriding it changes which shard the reward
            /// icon and name show.
            /// </summary>
            protected virtual string ShardId { get { return Data.ShardId; } }
            protected virtual long ShardAmount { get { return Data.Amount; } }

            public virtual void SetData(WorkshopSlotData data)
            {
                Data = data;
                Reward.SetData(new ContentItemInfo { Id = ShardId, Type = "SHARD" });
                RewardValue.text = ShardAmount.ToString();
                Name.text = PlayerContext.ShardsService.GetShardEntityName(ShardId, false);
            }

            public void Dispose()
            {
                this.DisposeBy();
            }
        }

        private class ReadyStateLinks : BaseStateLinks
        {
            public WaitButtonLinks CollectButton { get { return RequireLinks<WaitButtonLinks>("#get-button"); } }

            public override void SetData(WorkshopSlotData data)
            {
                base.SetData(data);
                // Clears the wait state set by SlotCollectHandler whenever new ready data arrives.
                CollectButton.May(x => x.SetWaitState(false));
            }
        }

        /// <summary>
        /// Adds the component progress bar, the available/total amount texts and the close button
        /// to the shared reward filling.
        /// </summary>
        private abstract class StateWithProgressLinks : BaseStateLinks
        {
            private WorkshopProgressWidget WorkshopProgress { get { return RequireLinks<WorkshopProgressWidget>(string.Empty); } }
            private Text WorkshopProgressAvailableAmount { get { return GetComponent<Text>("#available-amount"); } }
            private Text WorkshopProgressOverallAmount { get { return GetComponent<Text>("#overall-amount"); } }
            public ButtonLinks CloseButton { get { return RequireLinks<ButtonLinks>("#close-button"); } }

            /// <summary>
            /// Below this threshold the available amount is printed in full. At or above it the
            /// amount is shortened. For example, 99999 is printed as is, while 100000 goes to
            /// GetStringForBigValues with ceiling rounding.
            /// </summary>
            private const int MaxAmountToShowUnshortened = 100000;

            public override void SetData(WorkshopSlotData data)
            {
                base.SetData(data);
                var componentData = data.ComponentData;
                var componentItem = data.ComponentData.SelectedComponent;

                WorkshopProgress.SetData(componentData.AvailableAmount, componentData.TotalAmount, componentItem.Amount);

                var availableAmountString = componentData.AvailableAmount >= MaxAmountToShowUnshortened
                    ? UIUtils.GetStringForBigValues(componentData.AvailableAmount, UIUtils.RoundRule.Ceiling, false)
                    : componentData.AvailableAmount.ToString();

                WorkshopProgressAvailableAmount.TrySetText(availableAmountString);
                WorkshopProgressOverallAmount.TrySetText(componentData.TotalAmount.ToString());
            }
        }

        private class RunningStateLinks : StateWithProgressLinks
        {
            /// <summary>
            /// Relays the timer widget's completion to WorkShopSlotItem, where it triggers
            /// ResolveItemState.
            /// </summary>
            public readonly Signal OnTimer = new Signal();
            public Button SpeedUpButton { get { return GetComponent<Button>("#speedup-button"); } }
            private Solvovel.App.Components.Links.Common.CurrencyItemRenderer PriceWidget { get { return RequireLinks<Solvovel.App.Components.Links.Common.CurrencyItemRenderer>("#speedup-button", "#price"); } }
            private TimerWithProgressWidget Timer { get { return RequireLinks<TimerWithProgressWidget>("#timer"); } }

            /// <summary>
            /// Declared for a coroutine handle; the methods shown here never set or read it.
            /// </summary>
            private Coroutine _timerRoutine;

            private long _overallTime;

            public override void SetData(WorkshopSlotData data)
            {
                base.SetData(data);
                // The skip price is taken from the slot data each time the running view is filled.
                PriceWidget.SetData(data.UpdateAndGetSkipPrice());

                // Listener and timer are registered for disposal with this node on every SetData
                // call.
                Timer.OnTimer.MapListener(OnTimer.Dispatch).DisposeWith(this);
                Timer.Setup(data);
                
                Timer.DisposeWith(this);
            }

            public void StopTimer()
            {
                Timer.StopTimer();
            }
        }

        private class OrderStateLinks : StateWithProgressLinks
        {
            public MVCS.View.Gacha.Lottery.Widgets.CurrencyCountButton ProduceButton { get { return RequireLinks<MVCS.View.Gacha.Lottery.Widgets.CurrencyCountButton>("#produce-button"); } }
            private Text Timer { get { return GetComponent<Text>("#timer"); } }
            private Solvovel.App.Components.Links.Common.CurrencyItemRenderer PriceWidget { get { return RequireLinks<Solvovel.App.Components.Links.Common.CurrencyItemRenderer>("#produce-button", "#price"); } }
            private TutorialTarget TutorialTarget { get { return GetComponent<TutorialTarget>("#produce-button#tutorial-target"); } }

            /// <summary>
            /// Reads the shard from the component data, not the slot itself, because in the order
            /// state the slot's own reward fields are not what is being produced.
            /// </summary>
            protected override string ShardId { get { return Data.ComponentData.ShardId; } }
            /// <summary>
            /// The reward amount shown is the selected component's amount.
            /// </summary>
            protected override long ShardAmount { get { return Data.ComponentData.SelectedComponent.Amount; } }

            protected override void OnInitialize()
            {
                base.OnInitialize();
                // The price text uses the same shortened big-value formatting with ceiling
                // rounding as the available amount.
                PriceWidget.Format = value => UIUtils.GetStringForBigValues(value, UIUtils.RoundRule.Ceiling, false);
            }

            public override void SetData(WorkshopSlotData data)
            {
                base.SetData(data);

                var componentItem = data.ComponentData.SelectedComponent;
                // Duration is treated as milliseconds. For example, 90000 becomes 90 for the
                // seconds formatter.
                var time = componentItem.Duration / 1000; //in seconds
                Timer.TrySetText(UIUtils.GetStringForSeconds(time));
                // Only the first price entry is shown, so the selected component must have at
                // least one.
                PriceWidget.SetData((CurrencyCount)componentItem.Price[0]);
                // The tutorial marker follows the slot data, as in the empty state.
                TutorialTarget.TrySetActive(data.SupportTutorialTarget);
            }
        }

        #endregion links classes
    }
}
