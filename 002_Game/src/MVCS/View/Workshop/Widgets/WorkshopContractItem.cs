/*
 * Renders one shard entry of the workshop list together with the panel for its current contract.
 * WorkshopContractItem.SetData derives lock and completion from the shard data, then shows the
 * normal, repeat (last-order), locked or finished state, filling the contract panels from the
 * selected contract. NormalStateLinks serves both the normal and repeat panels, showing reward,
 * duration, price and progress. Clicks surface as signals carrying Data or its shard id.
 * TryUpdateVisibility, driven by the list's scrolling, shows the tutorial pointer only while the
 * craft button lies fully inside the viewport.
 */
using System;
using System.Linq;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Workshop;
using Game.Localization;
using GameUI.UI_3._0.CommonLinks;
using MVCS.View.Gacha.Lottery.Widgets;
using MVCS.Model;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop.Widgets
{
    public class WorkshopContractItem : LinkNode, IItemRenderer<WorkshopComponentData>, IDisposable
    {
        public WorkshopComponentData Data
        {
            get;
            private set;
        }
        public readonly Signal<WorkshopComponentData> OnRunContract = new Signal<WorkshopComponentData>();
        public readonly Signal<string> OnChangeContract = new Signal<string>();
        public readonly Signal<string> OnAssembleItem = new Signal<string>();
        public readonly Signal<ContentItemInfo> OnItemInfo = new Signal<ContentItemInfo>();

        private NormalStateLinks NormalState => RequireLinks<NormalStateLinks>("#normal-state");
        private TextLinks Header => RequireLinks<TextLinks>("#header");
        private NormalStateLinks RepeatState => RequireLinks<NormalStateLinks>("#repeat-order-state");
        private ButtonLinks FinishedState => RequireLinks<ButtonLinks>("#finish-state");
        private GameObject FinishedStateBorder => GetGameObject("#finish-state#border");
        private LockStateLinks LockState => RequireLinks<LockStateLinks>("#lock-state");
        private ContentItemInfoRenderer Reward => RequireLinks<ContentItemInfoRenderer>("#reward");


        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The listeners read Data when clicked, so they act on whatever the latest SetData
            // call stored.
            RepeatState.RunContractButton.OnClick.MapListener(() => OnRunContract.Dispatch(Data)).DisposeWith(this);
            NormalState.RunContractButton.OnClick.MapListener(() => OnRunContract.Dispatch(Data)).DisposeWith(this);
            NormalState.ChangeContract.onClick.MapListener(() => OnChangeContract.Dispatch(Data.ShardId)).DisposeWith(this);
            FinishedState.OnClick.MapListener(() => OnAssembleItem.Dispatch(Data.ShardId)).DisposeWith(this);
            // Sends the info last given to Reward, which SetData sets to this shard.
            Reward.InfoButton.onClick.MapListener(() => OnItemInfo.Dispatch(Reward.Data)).DisposeWith(this);
        }


        /// <summary>
        /// Delegates to SetData; no animation is applied.
        /// </summary>
        public void SetDataAnimated(WorkshopComponentData data)
        {
            SetData(data);
        }


        public void SetData(WorkshopComponentData data)
        {
            Data = data;
            // NeedHeader is set by WorkshopContractsDataGroup's header pass, and the title depends
            // on whether this is a last-order entry.
            Header.VisibleWith(data.NeedHeader, view => view.Label.TrySetText(Localization.Localize(data.IsLastOrderContract ? "workshop.latest_orders" : "workshop.orders_list").ToUpper()));
            // Uses the lowest level among the shard's contracts, so the entry unlocks once any
            // contract is reachable. Min throws on an empty list; WorkshopContractsDataGroup drops
            // such entries before binding.
            var levelRequirement = data.Components.Min(x => x.AvailableFromLevel);
            var playerLevelRequirement = new WorkshopRequirementData { IsFullfiled = data.AvailableFromPlayerLevel <= Player.level, Value = data.AvailableFromPlayerLevel };
            var workshopLevelRequirement = new WorkshopRequirementData { IsFullfiled = levelRequirement <= data.WorkshopLevel, Value = levelRequirement };
            // Both the player-level and workshop-level requirements must pass.
            var isAvailable = playerLevelRequirement.IsFullfiled && workshopLevelRequirement.IsFullfiled;
            // Example: 10 of 10 collected counts as completed, and so does 12 of 10.
            var isCompleted = data.AvailableAmount >= data.TotalAmount;
            var selectedContract = data.SelectedComponent;
            NormalState.SetState(isAvailable);
            RepeatState.SetState(isAvailable);
            // The finished button, label and border follow completion directly, while the finished
            // panel itself stays hidden for last-order entries.
            FinishedState.Button.TrySetActive(isCompleted);
            FinishedState.Label.TrySetActive(isCompleted);
            FinishedStateBorder.TrySetActive(isCompleted);
            // Resulting states: a last-order entry always shows the repeat panel. Any other entry
            // shows the finished panel when completed and the normal panel otherwise. The lock
            // overlay appears only when the entry is unavailable and not completed.
            NormalState.VisibleWith(!isCompleted && !data.IsLastOrderContract, view => view.SetData(selectedContract, data, isAvailable));
            RepeatState.VisibleWith(data.IsLastOrderContract, view => view.SetData(selectedContract, data, isAvailable));
            LockState.VisibleWith(!isAvailable && !isCompleted, view => view.SetData(playerLevelRequirement, workshopLevelRequirement));
            FinishedState.TrySetVisible(isCompleted && !data.IsLastOrderContract);
            Reward.SetData(new ContentItemInfo { Id = data.ShardId, Type = "SHARD" });
        }


        public void Dispose()
        {
            this.DisposeBy();
        }
        
        
        public void TryUpdateVisibility(Rect viewPort)
        {
            // Uses Unity's null check, so an entry whose normal panel has no tutorial target is
            // skipped.
            if (!NormalState.TutorialTarget) return;
            UpdateVisibility(viewPort);
        }

        private void UpdateVisibility(Rect viewPort)
        {
            var targetRect = NormalState.TutorialTarget.GetComponent<RectTransform>();
            var worldCorners = new Vector3[4];
            targetRect.GetWorldCorners(worldCorners);
            
            // All four corners must lie inside the world-space viewport rect; Rect.Contains uses
            // only x and y.
            var isCompletlyVisible = worldCorners.All(viewPort.Contains);
            
            // Only the single entry flagged by the list's tutorial pass can show the target.
            NormalState.TutorialTarget.TrySetActive(isCompletlyVisible && Data.SupportTutorialTarget);
        }

    }


    public class NormalStateLinks : LinkNode
    {
        private TextLinks Timer => RequireLinks<TextLinks>("#timer");
        private CurrencyItemRenderer ShardReward => RequireLinks<CurrencyItemRenderer>("#shard-value");
        private WorkshopProgressWidget WorkshopProgress => RequireLinks<WorkshopProgressWidget>(RootKey);
        public Button ChangeContract => GetComponent<Button>("#change-button", "#select-button");
        public ButtonLinks RunContractButton => RequireLinks<CurrencyCountButton>("#craft-button");
        public TutorialTarget TutorialTarget => GetComponent<TutorialTarget>("#craft-button#tutorial-target");
        private CurrencyItemRenderer PriceWidget => RequireLinks<CurrencyItemRenderer>("#craft-button", "#price");


        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Big values are shortened and rounded up, for both the reward and the price.
            ShardReward.Format = value => UIUtils.GetStringForBigValues(value, UIUtils.RoundRule.Ceiling);
            PriceWidget.Format = value => UIUtils.GetStringForBigValues(value, UIUtils.RoundRule.Ceiling);
        }


        public void SetData(WorkshopComponentItemsMessage selectedContract, WorkshopComponentData data, bool isAvailable)
        {
            ShardReward.SetData(new CurrencyCount(Price.CurrencyType.Generic(data.ShardId),
                                                  selectedContract.Amount));
            // Duration is divided by 1000 before being formatted as seconds; for example, 90000
            // gives 90.
            var timeInSeconds = selectedContract.Duration / 1000;
            Timer.Value.TrySetText(UIUtils.GetStringForSeconds(timeInSeconds));
            // Only the first price entry is shown.
            PriceWidget.SetData((CurrencyCount)selectedContract.Price[0]);
            // An unavailable entry shows no pending contract amount in the progress bar.
            WorkshopProgress.SetData(data.AvailableAmount, data.TotalAmount, isAvailable ? selectedContract.Amount : 0);
        }


        /// <summary>
        /// Hides the actions, timer and reward of an unavailable entry; the price and progress are
        /// left as they are.
        /// </summary>
        public void SetState(bool isAvailable)
        {
            ChangeContract.TrySetActive(isAvailable);
            RunContractButton.TrySetVisible(isAvailable);
            Timer.TrySetVisible(isAvailable);
            ShardReward.TrySetVisible(isAvailable);
        }
    }
}
