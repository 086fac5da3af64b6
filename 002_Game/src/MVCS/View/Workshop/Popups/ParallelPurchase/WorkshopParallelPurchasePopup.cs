/*
 * A popup that shows the workshop slot closest to finishing next to a component offered for
 * purchase, split into a view and a mediator. The view turns button clicks into four signals and
 * renders data. The mediator listens to those signals, loads the slot and the selected component
 * contract in OnRegister, and runs the collect, skip and purchase flows through the wallet check
 * and workshop commands. Every flow ends by closing the popup, and failures in skip or purchase
 * replace it with an error popup that offers a return to the garage.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Workshop;
using Game.Shards;
using GameUI;
using GameUI.UI_3._0.CommonLinks;
using MVCS.Controller;
using MVCS.Model;
using MVCS.Services;
using MVCS.Services.Player;
using MVCS.View.Gacha.Lottery.Widgets;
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
using Object = UnityEngine.Object;

namespace MVCS.View.Workshop.Popups.ParallelPurchase
{
    public class WorkshopParallelPurchasePopup : WindowView
    {
        public readonly Signal OnClose = new Signal();
        public readonly Signal OnSkip = new Signal();
        public readonly Signal OnPurchaseComponent = new Signal();
        public readonly Signal OnCollect = new Signal();

        private Coroutine _timerRoutine;

        public static void Create()
        {
            UIUtils.InstantinateElement("UI/Popups/Workshop/WorkshopParallelPurchasePopup");
        }

        /// <summary>
        /// These properties call the lookup each time they are read; nothing is stored on the view.
        /// </summary>
        private Button CloseButton => _.GetComponent<Button>("#close-button");
        
        private ParallelPurchaseItem ProseccingItem => _.RequireLinks<ParallelPurchaseItem>("#processing-item");
        private ParallelPurchaseItem NextItem => _.RequireLinks<ParallelPurchaseItem>("#next-item");
        
        private GameObject InteractionBlocker => _.GetGameObject("#interaction-blocker");

        protected override void OnRegister()
        {
            base.OnRegister();

            // Each button only forwards to a signal, and the mediator decides what the click does.
            CloseButton.onClick.MapListener(OnClose.Dispatch).DisposeWith(this);
            ProseccingItem.SkipButton.OnClick.MapListener(OnSkip.Dispatch).DisposeWith(this);
            NextItem.BuyButton.OnClick.MapListener(OnPurchaseComponent.Dispatch).DisposeWith(this);
            ProseccingItem.CollectButton.OnClick.MapListener(OnCollect.Dispatch).DisposeWith(this);
        }

        /// <summary>
        /// The processing item shows the slot's shard and amount, and the next item shows the
        /// component's shard with the contract amount, both typed as SHARD content.
        /// </summary>
        public void SetData(WorkshopSlotData slot, WorkshopComponentData component, 
                            WorkshopComponentItemsMessage contract)
        {
            var processingData = new ContentItemInfo
            {
                Id = slot.ShardId,
                Value = slot.Amount,
                Type = "SHARD"
            };
            var nextData = new ContentItemInfo
            {
                Id = component.ShardId,
                Value = contract.Amount,
                Type = "SHARD"
            };
            // This skip price is the slot's price at the moment of SetData. UpdateProductionTimer
            // then rewrites the price text on each timer callback.
            ProseccingItem.SkipButton.CurrencyView.SetData(slot.UpdateAndGetSkipPrice());
            ProseccingItem.SetData(processingData);
            
            // Any earlier timer is stopped first, so calling SetData again does not leave two
            // coroutines updating the same item.
            _timerRoutine.TryStop();
            _timerRoutine = TimerUtils
                .UpdateUntil(slot.ReadyTime, UpdateProductionTimer, UpdateProductionItem)
                .TryStart();
            
            NextItem.SetData(nextData);
            // Only the first BuyPrice entry is shown, which is the same entry the mediator
            // charges.
            NextItem.BuyButton.CurrencyView.SetData(contract.BuyPrice[0]);
        }
        
        /// <summary>
        /// Passed as the last callback to UpdateUntil. It hides the skip button and shows collect
        /// in its place.
        /// </summary>
        private void UpdateProductionItem()
        {
            ProseccingItem.SkipButton.TrySetVisible(false);
            ProseccingItem.CollectButton.TrySetVisible(true);
        }

        private void UpdateProductionTimer(long timeSec)
        {
            // The price is derived from the seconds value through GetWorkshopUpgradeCost and
            // formatted as money. The button label shows the same seconds as a time string.
            var price = UIUtils.GetWorkshopUpgradeCost(timeSec);
            var priceStr = UIUtils.GetFormattedStringForMoney(price);
            ProseccingItem.SkipButton.CurrencyView.Value.TrySetText(priceStr);
            ProseccingItem.SkipButton.Value.text = UIUtils.GetStringForSeconds(timeSec);
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            
            // Stops the timer so it does not keep writing to a removed view.
            _timerRoutine.TryStop();
        }

        public void SetLoading(bool isLoadning)
        {
            // Puts all three buttons into the given wait state and toggles the interaction blocker
            // object with the same flag.
            ProseccingItem.SkipButton.SetWaitState(isLoadning);
            ProseccingItem.CollectButton.SetWaitState(isLoadning);
            NextItem.BuyButton.SetWaitState(isLoadning);
            
            InteractionBlocker.TrySetActive(isLoadning);
        }

        private class ParallelPurchaseItem : ContentItemInfoRenderer
        {
            public CurrencyWaitButtonLinks BuyButton => this.RequireLinks<CurrencyWaitButtonLinks>("#buy-button");
            public CurrencyWaitButtonLinks SkipButton => this.RequireLinks<CurrencyWaitButtonLinks>("#skip-button");
            public CurrencyWaitButtonLinks CollectButton => this.RequireLinks<CurrencyWaitButtonLinks>("#collect-button");
            
            private Text ShardName => this.GetComponent<Text>("#shard-reward#shard-label");

            /// <summary>
            /// After the base renderer fills the item, the shard label is localized from the shard
            /// id through the shards service.
            /// </summary>
            public override void SetData(ContentItemInfo data)
            {
                base.SetData(data);
                
                Game.Core.PlayerContext.ShardsService.SetShardLocalizedName(ShardName, data.Id);
            }
        }
    }
    
    /// <summary>
    /// The mediator side receives the view and services by injection, and _shardId selects which
    /// workshop component is offered.
    /// </summary>
    public class WorkshopParallelPurchasePopupMediator : IMediator
    {
        [Inject]
        private WorkshopParallelPurchasePopup _view;

        [Inject]
        private WorkshopService _workshopService;
        [Inject]
        private IScreenManager _screenManager;
        [Inject]
        private IWalletService _wallet;

        [Inject]
        private CollectWorkshopSlot _collectWorkshopSlot;
        [Inject]
        private SkipWorkshopSlot _skipWorkshopSlot;
        [Inject]
        private ShowWorkshopReward _showReward;

        [Inject(Id = WorkshopDataId.SelectForShard)]
        private string _shardId;

        private WorkshopSlotData _slot;
        private WorkshopComponentData _component;
        private WorkshopComponentItemsMessage _contract;

        public void OnRegister()
        {
            _view.OnClose.MapListener(CloseHandler).DisposeWith(_view);
            _view.OnPurchaseComponent.MapListener(PurchaseComponentHandler).DisposeWith(_view);
            _view.OnSkip.MapListener(SkipProductionHandler).DisposeWith(_view);
            _view.OnCollect.MapListener(CollectProductionHandler).DisposeWith(_view);
            
            // Data is loaded after the listeners are mapped, and it may close the popup straight
            // away if no slot exists.
            UpdateData();
        }
        
        private void CollectProductionHandler()
        {
            // Dispatches the collect command for this one slot and closes without waiting on any
            // result.
            _collectWorkshopSlot.Dispatch(new List<int> { _slot.SlotId });
            CloseHandler();
        }
        
        /// <summary>
        /// Re-reads the price with UpdateAndGetSkipPrice at click time, checks the wallet, shows
        /// loading, then dispatches SkipWorkshopSlot with a promise that the chain waits on. The
        /// popup closes when that promise resolves, and a rejection from any step goes to
        /// SpeedupErrorHandler.
        /// </summary>
        private void SkipProductionHandler()
        {
            const string source = "workshop/skip";
            const string transitionId = "workshop/parallel-purchase";
            
            _wallet.
                   CheckEnoughMoney(_slot.UpdateAndGetSkipPrice(), source, transitionId,
                                    FailStrategy.TryExchangeOrOpenBank)
                   .Then(() => { _view.SetLoading(true); })
                   .Then(() =>
                                   {
                                       var promise = new Promise();
                                       _skipWorkshopSlot.Dispatch(_slot.SlotId, promise);
                                       return promise;
                                   })
                   .Then(CloseHandler).Catch(SpeedupErrorHandler);
        }
        
        /// <summary>
        /// Charges the first BuyPrice entry, calls PurchaseComponent on the service, then shows the
        /// bought shard and amount as a reward. Errors go to PurchaseErrorHandler, and Finally
        /// closes the view on either path.
        /// </summary>
        private void PurchaseComponentHandler()
        {
            var content = new ContentItemInfo
            {
                Id = _component.ShardId,
                Type = "SHARD",
                Value = _contract.Amount
            };
            const string source = "workshop/purchase";
            const string transitionId = "workshop/parallel-purchase";
            
            _wallet.
                   CheckEnoughMoney(_contract.BuyPrice[0], source, transitionId, 
                                    FailStrategy.TryExchangeOrOpenBank)
                   .Then(() => { _view.SetLoading(true); })
                   .Then(() => _workshopService.PurchaseComponent(_component.ShardId, _contract.ItemId))
                   .Then(() => { _showReward.Dispatch(new List<ContentItemInfo>{content}); })
                   .Catch(PurchaseErrorHandler)
                   .Finally(CloseHandler);
        }
        
        private void UpdateData()
        {
            _slot = _workshopService.Model.GetClosestSlot();
            // With no slot, the popup closes and returns before the component lookup, so the view
            // never receives a null slot.
            if (_slot == null)
            {
                CloseHandler();
                return;
            }

            // The contract that is shown and bought is the component's SelectedComponent.
            _component = _workshopService.Model.Components[_shardId];
            _contract = _component.SelectedComponent;
            
            _view.SetData(_slot, _component, _contract);
        }
        
        /// <summary>
        /// Closes this popup, then shows a localized error popup whose action switches to the
        /// Garage screen. The error object itself is not inspected.
        /// </summary>
        private void SpeedupErrorHandler(System.Exception error)
        {
            _view.Close();
            
            GameUI.UniversalPopup.CreateSimple(Game.Localization.Localization.GetText("workshop.speedup.error"),
                                               () => { _screenManager.ShowScreen(ScreensManager.Screens.Garage); },
                                                "UI/Popups/Workshop/WorkshopErrorPopup");
        }
        
        /// <summary>
        /// Same pattern as the skip failure, using the purchase error text key.
        /// </summary>
        private void PurchaseErrorHandler(System.Exception error)
        {
            _view.Close();
            
            GameUI.UniversalPopup.CreateSimple(Game.Localization.Localization.GetText("workshop.purchase.error"),
                                               () => { _screenManager.ShowScreen(ScreensManager.Screens.Garage); },
                                                "UI/Popups/Workshop/WorkshopErrorPopup");
        }

        private void CloseHandler()
        {
            _view.Close();
        }

        public void OnRemove() { }
    }
}
