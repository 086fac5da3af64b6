/*
 * Connects the workshop screen view to the workshop service and commands. It subscribes to every
 * view signal and to model changes, with all subscriptions tied to the view's lifetime. On
 * register it shows the loading splash, loads workshop info, fills the view, and then hides the
 * splash. Slot actions either dispatch commands or call the service, or they hand ids to popups
 * and screens by rebinding values in the shared DI container. Model change events then redraw the
 * view, either in full or as a light update.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Workshop;
using Game.Core;
using Game.Localization;
using GameUI;
using MVCS.Controller;
using MVCS.Controller.Workshop;
using MVCS.Model;
using MVCS.Services;
using MVCS.View.Stats;
using MVCS.View.Workshop.Popups;
using Solvovel.App.MVCS.Installer;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Solvovel.UI.RedSheet;
using RSG;
using UnityEngine;
using Zenject;
using MVCS.Services.Player;
using Settings;

// ReSharper disable InconsistentNaming

namespace MVCS.View.Workshop
{
    /// <summary>
    /// Pairs a component with one of its items. Both values are set at construction and can only be
    /// read afterwards.
    /// </summary>
    public class WorkshopComponentItemForSelection
    {
        public WorkshopComponentItemForSelection(WorkshopComponentData component, WorkshopComponentItemsMessage componentItem)
        {
            Component = component;
            ComponentItem = componentItem;
        }

        public WorkshopComponentData Component { get; private set; }
        public WorkshopComponentItemsMessage ComponentItem { get; private set; }
    }

    public class WorkshopScreenMediator : IMediator
    {
        // ---- inject -----
        [Inject] private MVCS.Controller.PruduceWorkshopSlot _startProduction;
        [Inject] private CollectWorkshopSlot _collectWorkshopSlot;
        [Inject] private WorkshopModel.Changed _onModelChanged;
        [Inject] private ShowBubbledWorkshopReward _onShowBubbledWorkshopReward;
        [Inject] private WorkshopScreenView _view;
        [Inject] private WorkshopService _workshopService;
        [Inject] private IScreenManager _screenManager;
        [Inject] private IWalletService _wallet;
        
        /// <summary>
        /// Context container, used to rebind the values that popups and the shard selection screen
        /// read when opened.
        /// </summary>
        [Inject(Id = MVCSInstallerKeys.ContextContainer)] private DiContainer _container;
        

        private const string CancelConfirmationKey = "workshop.conversion.cancel_confirmation";
        
        // ------- impl ------

        public void OnRegister()
        {
            _view.OnBack.MapListener(ExitHandler).DisposeWith(_view);
            _view.OnHelp.MapListener(HelpButtonClickHandler).DisposeWith(_view);
            _view.GoToConversion.MapListener(GoToConversionClickHandler).DisposeWith(_view);
            _view.GoToShardStorage.MapListener(GoToShardStorage).DisposeWith(_view);
            _view.OnSlotCollect.MapListener<List<int>>(SlotCollectHandler).DisposeWith(_view);
            _view.OnSlotSpeedUp.MapListener<int>(SlotSpeedUpHandler).DisposeWith(_view);
            _view.SelectContract.MapListener<WorkshopSlotData>(OnSelectContract).DisposeWith(_view);
            _view.OnCancelProduction.MapListener<int>(CancelProduction).DisposeWith(_view);
            _view.OnRunContract.MapListener<WorkshopComponentData, int>(RunContract).DisposeWith(_view);
            _view.EmptySlot.MapListener<int>(ClearSlot).DisposeWith(_view);

            // The splash stays visible until WorkshopLoadedHandler hides it after the first data
            // arrives, or until loading fails.
            _screenManager.ChangeLoadingSplashVisibility(true);
            _workshopService.LoadWorkshopInfo().Done(WorkshopLoadedHandler, ex => _screenManager.ChangeLoadingSplashVisibility(false));

            // Subscribed after the load request starts. The full first draw comes from
            // WorkshopLoadedHandler, not from this event.
            _onModelChanged.MapListener<WorkshopChange, bool>(WorkshopModelChanged).DisposeWith(_view);
            _onShowBubbledWorkshopReward.MapListener<ContentItemInfo>(_view.ShowBubbledReward).DisposeWith(_view);
        }
        
        private void ExitHandler()
        {
            _view.OnBackPressed();
            // ClearSlot only calls the model. Leaving the screen is where SaveClearedSlots runs
            // for the cleared slots.
            _workshopService.SaveClearedSlots();
        }
        private void GoToConversionClickHandler()
        {
            UIScreen.Show(ScreensManager.Screens.ShardsConversion);
        }

        private void GoToShardStorage()
        {
            UIScreen.Show(ScreensManager.Screens.Inventory);
        }

        private void WorkshopModelChanged(WorkshopChange change, bool rebuildAll)
        {
            // Any model change unlocks the slots that SlotCollectHandler locked, whether the
            // change is full or light.
            _view.LockSlots(false);
            // A full rebuild also redraws the conversion block. A light update only patches the
            // changed part. The shard button is refreshed in both cases.
            if (rebuildAll)
            {
                _view.SetData(_workshopService.Model);
                SetupConversion();
            }
            else
            {
                _view.LiteUpdateView(change);
            }
            SetupShardButton();
        }

        private void WorkshopLoadedHandler(IWorkshopModel workshopData)
        {
            _view.SetData(workshopData);
            SetupShardButton();
            SetupConversion();
            _screenManager.ChangeLoadingSplashVisibility(false);
        }

        private void SetupShardButton()
        {
            _view.SetupShardsButton(_workshopService.Model.CanBeAssembledCount);
        }

        private void SetupConversion()
        {
            // When conversion is disabled, the block is set up with null instead of a slot.
            if (_workshopService.IsConversionEnabled)
            {
                _view.SetupConversionBlock(true, _workshopService.Model.GetClosestConversionSlot());
            }
            else
            {
                _view.SetupConversionBlock(false, null);
            }
        }

        private void SlotSpeedUpHandler(int slotId)
        {
            // Rebind replaces any earlier binding, so opening the popup again uses the newly
            // chosen slot id.
            _container.RebindId<int>(WorkshopDataId.SpeedUpSlot).FromInstance(slotId);
            WorkshopSpeedUpPopup.Create();
        }

        private void RunContract(WorkshopComponentData component, int slot)
        {
            var commandExecutingPromise = new Promise();
            _startProduction.Dispatch(slot, component, commandExecutingPromise);
        }

        private void ClearSlot(int slotId)
        {
            _workshopService.Model.ClearSlot(slotId);
        }

        private void CancelProduction(int slotId)
        {
            var slot = _workshopService.Model.Slots[slotId];
            // The cancel cost is the first price entry scaled by CancelCoefficient and truncated
            // to long. For example, 150 × 0.333 = 49.95 becomes 49.
            var slotPrice = slot.ComponentData.SelectedComponent.Price[0];
            var price = new IdWithLong
            {
                id = slotPrice.id,
                value = (long) (slotPrice.value*_workshopService.Model.WorkshopConstants.CancelCoefficient)
            };

            var popup = TextAndCurrencyPopup.CreateConfirmation(Localization.Localize(CancelConfirmationKey), price);
            // On a declined confirmation nothing changes. On confirm the slot shows its loader
            // while CancelContract runs.
            popup.Done(result =>
            {
                if (result)
                {
                    _view.SetSlotLoading(slotId);
                    _workshopService.CancelContract(slotId).Done();
                }
            });
        }

        private void SlotCollectHandler(List<int> slotIds)
        {
            // Locks the slots before dispatching, so no second action starts until
            // WorkshopModelChanged unlocks them.
            _view.LockSlots(true);
            _collectWorkshopSlot.Dispatch(slotIds);
        }

        private void OnSelectContract(WorkshopSlotData slot)
        {
            // Both the request, keyed by the Workshop mode, and the mode itself are rebound before
            // the selection screen opens, so that screen reads this slot's id.
            _container.RebindId<ShardSelectionRequest>(ShardSelectionMode.Workshop).FromInstance(new ShardSelectionRequest(slot.SlotId));
            _container.Rebind<ShardSelectionMode>().FromInstance(ShardSelectionMode.Workshop);
            UIScreen.Show(ScreensManager.Screens.WorkshopShardSelection);
        }

        private void HelpButtonClickHandler()
        {
            WorkshopHelpPopup.Create();
        }

        public void OnRemove()
        {
            // When the mediator is removed, the service updates its status from the current model.
            _workshopService.UpdateStatusFromModel();
        }
    }
}
