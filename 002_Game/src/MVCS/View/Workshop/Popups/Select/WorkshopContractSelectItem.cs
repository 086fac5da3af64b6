/*
 * Renders one row in the contract picker from a pair of shard data and one of that shard's
 * contracts. SetData stores the contract id, compares the contract's required level with the
 * workshop level to choose between the normal and locked states, and marks the row whose contract
 * is already selected. A click on the change button dispatches the stored id through
 * OnChangeContract, which the popup forwards.
 */
using System;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Workshop;
using Game.Localization;
using GameUI.UI_3._0.CommonLinks;
using MVCS.Model;
using MVCS.View.Workshop.Widgets;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using RSG;
using strange.extensions.signal.impl;
using UnityEngine;

namespace MVCS.View.Workshop.Popups.Select
{
    public class WorkshopContractSelectItem : LinkNode, IItemRenderer<RSG.Tuple<WorkshopComponentData, WorkshopComponentItemsMessage>>, IDisposable
    {
        private string _itemid;
        public readonly Signal<string> OnChangeContract = new Signal<string>();


        private NormalStateLinks NormalState => RequireLinks<NormalStateLinks>("#normal-state");
        private LockStateLinks LockState => RequireLinks<LockStateLinks>("#lock-state");
        private ContentItemInfoRenderer Reward => RequireLinks<ContentItemInfoRenderer>("#reward");
        private GameObject Selected => GetGameObject("#normal-state#selected-text");


        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The listener reads _itemid when clicked, so it sends the id from the latest SetData
            // call; the subscription is tied to this item's lifetime.
            NormalState.ChangeContract.onClick.MapListener(() => OnChangeContract.Dispatch(_itemid)).DisposeWith(this);
        }


        public void SetData(RSG.Tuple<WorkshopComponentData, WorkshopComponentItemsMessage> data)
        {
            var workshopData = data.Item1;
            var message = data.Item2;
            _itemid = message.ItemId;
            // Example: a contract available from level 3 in a level 2 workshop is unfulfilled, so
            // the row shows the lock state.
            var workshopLevelRequirement = new WorkshopRequirementData { IsFullfiled = message.AvailableFromLevel <= workshopData.WorkshopLevel, Value = message.AvailableFromLevel };
            var isAvailable = workshopLevelRequirement.IsFullfiled;
            var isSelected = workshopData.SelectedItemId == message.ItemId;
            // The change button appears only for reachable contracts other than the current one,
            // and the selected label takes its place on the current one.
            NormalState.ChangeContract.TrySetActive(isAvailable && !isSelected);
            Selected.TrySetActive(isAvailable && isSelected);
            NormalState.SetData(message, workshopData, isAvailable);
            // Player level is passed as fulfilled, so the lock shows only the workshop-level line.
            LockState.VisibleWith(!isAvailable,
                                  view => view.SetData(new WorkshopRequirementData { IsFullfiled = true }, workshopLevelRequirement));
            Reward.SetData(new ContentItemInfo { Id = workshopData.ShardId, Type = "SHARD" });
        }

        public void Dispose()
        {
            this.DisposeBy(); 
        }
    }
}
