/*
 * Connects the mech shop screen's view to its model and to game-wide services. On registration it
 * wires each view event to a handler and subscribes to item-updated and item-sold mail, tying
 * those subscriptions to the view's disposal, and it also hooks the mech-switched event. The
 * screen runs in Shop or Depot mode. CurrentData rebuilds the private _mechs list for the current
 * mode, and the view's selection, scrolling and prev/next buttons index into that list through
 * _model.CurrentIndex. A loading splash is shown at registration and hidden once the view reports
 * its list ready, which then picks the starting mode.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Core;
using Game.Mail;
using GameUI;
using MVCS.Controller;
using MVCS.Model;
using MVCS.Services;
using MVCS.Services.Player;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using Zenject;

namespace MVCS.View.MechShop
{
    public class MechShopMediator : IMediator, IMailSubscriber<ItemUpdatedMessage>, IMailSubscriber<ItemSoldMessage>
    {
        #region Properties

        [Inject] private MechShopView _view;
        [Inject] private MechShopModel _model;
        [Inject] private IScreenManager _screenManager;
        [Inject] private IWalletService _wallet = null;
        [Inject] private IModulesService _modulesService;

        [Inject] private ShowFullInfoPopupSignal _fullInfoPopupSignal;
        [Inject] private ShowSalePopupSignal _salePopupSignal;
        [Inject] private ChangeEquipmentSignal _changeEquipmentSignal;
        [Inject] private ChangeModuleSignal _changeModuleSignal; 
        #endregion


        public void OnRegister()
        {
            // DisposeWith(_view) ties each listener's lifetime to the view, so these are released
            // together with it rather than in OnRemove.
            _view.OnBackClick.MapListener(BackClickHandler).DisposeWith(_view);
            _view.OnNextMechClick.MapListener(() => _view.SwitchMech(1)).DisposeWith(_view);
            _view.OnInfoClick.MapListener(InfoClickHandler).DisposeWith(_view);
            _view.OnPrevMechClick.MapListener(() => _view.SwitchMech(-1)).DisposeWith(_view);
            _view.OnBuyClick.MapListener(BuyClickHandler).DisposeWith(_view);
            _view.OnPickMechClick.MapListener(PickMechHandler).DisposeWith(_view);
            _view.OnMechViewClick.MapListener(MechViewClickHandler).DisposeWith(_view);
            _view.OnSellClick.MapListener(SellClickHandler).DisposeWith(_view);
            _view.OnUpgradeClick.MapListener(UpgradeClickHandler).DisposeWith(_view);
            _view.OnEquipmentSlotClick.MapListener(EquipmentSlotClickHandler).DisposeWith(_view);
            _view.OnModuleSlotClick.MapListener(ModuleSlotClickHandler).DisposeWith(_view);
            _view.OnModeTabClick.MapListener(ModeTabClickHandler).DisposeWith(_view);
            _view.OnMechWasSelected.MapListener(MechWasSelectedHandler).DisposeWith(_view);

            // Dragging or snapping the list hides the controls; they come back only in
            // ListSnappingFinishedHandler, which also selects the mech the list settled on.
            _view.OnListDraggingStarted.MapListener(_view.HideControls).DisposeWith(_view);
            _view.OnListSnappingStarted.MapListener(_view.HideControls).DisposeWith(_view);
            _view.OnListSnappingFinished.MapListener(ListSnappingFinishedHandler).DisposeWith(_view);

            _view.OnMechListReady.MapListener(MechListReadyHandler).DisposeWith(_view);

            this.SubscribeAsDisposable<ItemUpdatedMessage>()
                .DisposeWith(_view);
            this.SubscribeAsDisposable<ItemSoldMessage>()
                .DisposeWith(_view);
            
            // This plain C# event is not tied to the view's disposal, which is why OnRemove has to
            // unsubscribe it by hand.
            MenuContext.Mechs.onMechSwitched += OnMechSwitched;

            // The splash stays up until the view raises OnMechListReady; MechListReadyHandler
            // hides it.
            MenuContext.CoreGameUI.ShowLoadingSplash(true);
            CheckAndLockModules();
        }

        public void OnRemove()
        {
            // Guards the unsubscribe in case MenuContext.Mechs is already null when the mediator
            // is removed.
            if (MenuContext.Mechs != null)
            {
                MenuContext.Mechs.onMechSwitched -= OnMechSwitched;
            }
            // Clears the shared buy state that BuyClickHandler fills with the target slot index.
            _wallet.May(x => x.SharedBuyState.Clear());
        }

 
        public void MailReceived(ItemUpdatedMessage message)
        {
            // Only mech updates matter; any other item type fails the as-cast, yields null and is
            // ignored.
            var mechFullInfo = message.Item as MechFullInfo;
            if (mechFullInfo == null)
                return;
            
            // Drops the cached instance of the changed mech before the list is rebuilt from
            // CurrentData and scrolled back to the stored index.
            MechsInstancesCache.instance.DestroyCache(mechFullInfo);
            _view.SetData(CurrentData());
            _view.ScrollToSlot(_model.CurrentIndex);
        }

        public void MailReceived(ItemSoldMessage message)
        {

            if (message.type != BattleMechs.Client.Message.UpgradeType.MECH)
                return;
            
            // If the sale left the depot empty, it switches to Shop mode instead of redrawing an
            // empty depot; ModeTabClickHandler rebuilds the data itself.
            if (!HasMechsInDepot())
            {
                ModeTabClickHandler((int)MechShopMode.Shop);
                return;
            }
            _view.SetData(CurrentData());
            _view.ScrollToSlot(_model.CurrentIndex);
        }
        
        #region Handlers

        private void MechListReadyHandler()
        {
            MenuContext.CoreGameUI.HideLoadingSplash();
            
            // With no mode chosen yet, it opens Depot when the player has depot mechs and Shop
            // otherwise; a stored mode is re-applied, which also rebuilds the list and reselects.
            if (_model.CurrentMode == MechShopMode.Undefined)
            {
                if (HasMechsInDepot())
                {
                    ModeTabClickHandler((int)MechShopMode.Depot);
                }
                else
                {
                    ModeTabClickHandler((int)MechShopMode.Shop);
                }
            }
            else
            {
                ModeTabClickHandler((int)_model.CurrentMode);
            }
        }

        private void BackClickHandler()
        {
            _model.Reset();
            _screenManager.ShowPreviousScreen(true);
        }

        private void InfoClickHandler()
        {
            _fullInfoPopupSignal.Dispatch(_model.CurrentMech);
        }

        private void BuyClickHandler()
        {
            // A negative ChangingGarageSlot means no garage slot is being changed, so buying does
            // nothing; PickMechHandler uses the same guard.
            if(MenuContext.CoreGameUI.ChangingGarageSlot < 0)
                return;

            // Only mechs flagged IsNew can be bought.
            if(_model.CurrentMech == null || !_model.CurrentMech.IsNew)
                return;
            
            var slotIndex = MenuContext.CoreGameUI.ChangingGarageSlot;
            // The slot goes into the wallet's shared buy state, and Clear is handed to BuyMech as
            // its last argument, next to the current screen type's name.
            _wallet.SharedBuyState.SlotIndex = slotIndex;

            string sId = _screenManager.CurrentScreen.ScreenType.ToString();
            MenuContext.Mechs.BuyMech(_model.CurrentMech, slotIndex, sId, null, _wallet.SharedBuyState.Clear);

        }

        private void PickMechHandler()
        {
            if(MenuContext.CoreGameUI.ChangingGarageSlot < 0)
                return;
            if(_model.CurrentMech == null)
                return;

            MenuContext.Mechs.EquipMech(_model.CurrentMech, MenuContext.CoreGameUI.ChangingGarageSlot);
        }
        
        private void UpgradeClickHandler()
        {
            if (_model.CurrentMech == null)
                return;
            BaseUIScreenPartUtils.OnUpgradeButtonClicked(_model.CurrentMech, "mech_switch");
        }

        private void MechViewClickHandler()
        {
            _screenManager.ShowScreen(ScreensManager.Screens.MechView, null);
        }

        private void SellClickHandler()
        {
            // CanBeSold picks between the sale popup, listing the items from MechListForSale, and
            // an error popup with text for CanBeSoldError.
            if (_model.CurrentMech.CanBeSold)
            {
                List<ISellableItem> sellItems = Player.garage.MechListForSale(_model.CurrentMech);

                _salePopupSignal.Dispatch(sellItems);
            }
            else
            {
                ErrorPopup.Create(SaleErrorLocHelper.GetErrorText(_model.CurrentMech.CanBeSoldError, BattleMechs.Client.Message.UpgradeType.MECH), null, string.Empty);
            }
        }

        private void EquipmentSlotClickHandler(int index, IUpgradableItem item)
        {
            // In Shop mode a slot click only shows the item's info; in Depot it requests a change
            // of that slot on the current mech; other modes do nothing.
            switch (_model.CurrentMode)
            {
                case MechShopMode.Shop:
                    _fullInfoPopupSignal.Dispatch(item);
                    break;
                case MechShopMode.Depot:
                    _changeEquipmentSignal.Dispatch(new EquipmentSlotInfo() {Mech = _model.CurrentMech, SlotId = index});
                    break;
            }
        }

        private void ModuleSlotClickHandler(int index, IUpgradableItem item)
        {
            // Same mode split as equipment slots, but Depot dispatches the module-change signal.
            switch (_model.CurrentMode)
            {
                case MechShopMode.Shop:
                    _fullInfoPopupSignal.Dispatch(item);
                    break;
                case MechShopMode.Depot:
                    _changeModuleSignal.Dispatch(new EquipmentSlotInfo() {Mech = _model.CurrentMech, SlotId = index});
                    break; 
            }
        }

        private void MechWasSelectedHandler(int index, MechFullInfo mech)
        {
            // The selection is stored in the model and in MenuContext, so code reading
            // MechListSelectedMech sees the same mech.
            _model.CurrentMech = mech;
            _model.CurrentIndex = index;
            MenuContext.CoreGameUI.MechListSelectedMech = _model.CurrentMech;
            
            _view.SetInfo(_model.CurrentMech);
            _view.SetStats(_model.CurrentMech);
            _view.SetEquipmentAndModulesState(_model.CurrentMode);
            _view.SetResists(_model.CurrentMech, _model.CurrentMode);
            _view.SetModules(_model.CurrentMech, _model.CurrentMode);
            _view.SetEquipment(_model.CurrentMech, _model.CurrentMode);
            _view.SetShardsBlock(_model.CurrentMech);
            _view.SetBuyButton(_model.CurrentMech);
            _view.SetSellButton(_model.CurrentMech, _model.CurrentMode);
            // The pick button gets the mech's preset index when presets are available, otherwise
            // -1.
            _view.SetPickButton((Player.PresetsServerData.Available) ? Player.garage.GetPresetIndex(mech.Id) : -1);
            _view.SetTabs(HasMechsInDepot());
            // Prev/next are enabled by position in _mechs: with 3 mechs, index 0 disables prev and
            // index 2 disables next.
            _view.SetPrevButton(_model.CurrentIndex > 0);
            _view.SetNextButton(_model.CurrentIndex < _mechs.Count - 1);

            // The upgrade button is refreshed only in Depot mode.
            if (_model.CurrentMode == MechShopMode.Depot)
            {
                _view.SetUpgradeButton(_model.CurrentMech);
            }
        }

        private void ModeTabClickHandler(int modeIndex)
        {
            // The int is cast to the enum without checks; callers pass MechShopMode values cast to
            // int.
            _model.CurrentMode = (MechShopMode) modeIndex;

            _view.SetMode(_model.CurrentMode);

            _view.SetData(CurrentData());
            // _mechs is indexed only after CurrentData has rebuilt it above, so
            // _model.CurrentIndex is clamped to fall within the new list.
            _model.CurrentIndex = Mathf.Clamp(_model.CurrentIndex, 0, _mechs.Count - 1);
            _view.SelectMech(_mechs[_model.CurrentIndex], _model.CurrentIndex);
            _view.ScrollToSlot(_model.CurrentIndex);
        }

        private void ListSnappingFinishedHandler(int index)
        {
            _view.ShowControls();
            // The index from the view is used directly on _mechs; both come from the same
            // CurrentData result, so positions match.
            _view.SelectMech(_mechs[index], index);
        }

        private void OnMechSwitched(MechFullInfo mech)
        {
            // Records the switched mech as the garage selection, then leaves the screen the same
            // way the back button does.
            MenuContext.CoreGameUI.GarageSelectedMech = mech;
            BackClickHandler();
        }

        #endregion

        private bool HasMechsInDepot()
        {
            // With presets, the depot counts as non-empty if the current preset has free mechs or
            // other presets hold mechs; without presets only the total free mech count is used.
            if (Player.PresetsServerData.Available)
            {
                return Player.garage.PresetFreeMechsCount > 0 || MenuContext.GaragePresetsService.HasMechsInOtherPresets();  
            }
            else
            {
                return Player.garage.FreeAllMechsCount > 0;
            }
        }
        
        private void CheckAndLockModules()
        {
            // Checked once at registration; modules stay locked for this screen while the service
            // is disabled.
            if (!_modulesService.IsEnabled)
                _view.LockModules();
        }

        /// <summary>
        /// CurrentData replaces this list rather than clearing it, and returns it to the view as
        /// SetData's argument.
        /// </summary>
        private List<MechFullInfo> _mechs = new List<MechFullInfo>();
        private MechFullInfo _garageSeectedMech = null;

        private List<MechFullInfo> CurrentData()
        {
            // In Undefined mode neither case runs and the previous _mechs is returned unchanged.
            switch (_model.CurrentMode)
            {
                case MechShopMode.Shop: 
                    _mechs = ShopMechsService.GetShopMechs();
                    break;
                case MechShopMode.Depot:
                    // Depot starts from all garage mechs, drops the mech in the slot being changed
                    // and every mech of the active preset, then orders the rest by preset index,
                    // highest first.
                    int presetChangingSlot = MenuContext.CoreGameUI.ChangingGarageSlot;
                    _mechs = Player.garage.GetMechsFullInfos();
                    var targetMech = MenuContext.GaragePresetsService.GetPresetMechBySlot(presetChangingSlot);
                    if (targetMech != null)
                    {
                        _mechs.RemoveAll(x => (x.Id == targetMech.id));   
                    }
                    _mechs.RemoveAll(x => (Player.garage.GetPresetIndex(x.Id) == MenuContext.GaragePresetsService.ActivePreset));
                    // Example: preset indices 2, 0, 1 with active preset 1 drop the third mech and
                    // leave the order 2, 0; OrderByDescending keeps equal indices in their garage
                    // order.
                    _mechs = _mechs.OrderByDescending(x => Player.garage.GetPresetIndex(x.Id)).ToList();
                    break;
            }

            return _mechs;
        }
    }
}
