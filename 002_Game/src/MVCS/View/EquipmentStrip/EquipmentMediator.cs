using System.Collections.Generic;

using BattleMechs.Client.Message;

using Game.Core;
using Game.Mail;

using GameUI;

using MVCS.Controller;
using MVCS.Services;
using MVCS.View.EquipmentStrip.Model;

using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;

using Zenject;

namespace MVCS.View.EquipmentStrip {
    /// <summary>
    /// Links an equipment strip to the slot being changed (the shared EquipmentSlotInfo that
    /// ChangeEquipmentSignal's command fills): each time the strip shows, it lists the storage items
    /// that fit the slot (or the shop's, when none does), and lists them again when the slot's item
    /// changes, one of the related type is sold or one of its items is updated (an upgrade started
    /// or ended).
    /// </summary>
    public abstract class EquipmentMediator<TView, TData> : IMediator, IMailSubscriber<ItemSoldMessage>, IMailSubscriber<ItemUpdatedMessage>
        where TView : EquipmentView<TData>
        where TData : class, IUpgradableItem, IHaveTags, IHaveStats {
        [Inject]
        protected TView _view;

        [Inject(Id = ChangeEquipmentCommand.ChangingSlot)]
        protected EquipmentSlotInfo _slotInfo;

        [Inject]
        private IScreenManager _screenManager;

        [Inject]
        private ShowSalePopupSignal _salePopupSignal;

        protected readonly EquipmentStacker _model = new EquipmentStacker();

        /// <summary>
        /// The item type whose sales change this strip.
        /// </summary>
        protected abstract UpgradeType RelatedUpgradeType { get; }

        public void OnRegister() {
            _view.OnBack.MapListener(() => _screenManager.ShowPreviousScreen()).DisposeWith(_view);
            _view.OnBuyItem.MapListener<IUpgradableItem>(OnBuyItem).DisposeWith(_view);
            _view.OnEquipItem.MapListener<IUpgradableItem>(OnEquipItem).DisposeWith(_view);
            _view.OnUpgradeItem.MapListener<IUpgradableItem>(x => BaseUIScreenPartUtils.OnUpgradeButtonClicked(x, "weapon_equip_screen")).DisposeWith(_view);
            _view.OnSellItem.MapListener<IUpgradableItem>(OnSellItem).DisposeWith(_view);
            _view.OnTabChanged.MapListener<EquipmentStripViewMode>(OnTabChanged).DisposeWith(_view);
            _view.OnShow.MapListener(InitialSetup).DisposeWith(_view);

            this.SubscribeAsDisposable<ItemSoldMessage>().DisposeWith(_view);
            this.SubscribeAsDisposable<ItemUpdatedMessage>().DisposeWith(_view);
            MenuContext.Equipments.onSlotItemChanged += SlotItemChangedHandler;
        }

        public void OnRemove() {
            if (MenuContext.Equipments != null) {
                MenuContext.Equipments.onSlotItemChanged -= SlotItemChangedHandler;
            }
        }

        public void MailReceived(ItemSoldMessage message) {
            if (message.type != RelatedUpgradeType)
                return;
            Refresh(_view.StripViewMode, _view.SelectedIndex);
        }

        /// <summary>
        /// The list's items are read again from the player's, so the item passed on (to the upgrade
        /// popup) carries its running upgrade.
        /// </summary>
        public void MailReceived(ItemUpdatedMessage message) {
            if (!(message.Item is TData))
                return;
            UpdateModel(_slotInfo.SlotId, _slotInfo.Mech);
            Refresh(_view.StripViewMode, _view.SelectedIndex);
        }

        /// <summary>
        /// Called each time the strip shows, once the subclass has read the slot into the model:
        /// opens on the storage tab at the slot's item, or on the shop tab (storage locked) when
        /// nothing the player holds fits the slot.
        /// </summary>
        protected virtual void InitialSetup() {
            _view.InitTabs();
            var mode = EquipmentStripViewMode.Storage;
            if (_model.IsEmptyStorage()) {
                _view.LockStorageTab();
                mode = EquipmentStripViewMode.Shop;
            }
            _view.SetupTab(mode);
            var equipped = _model.GetEquippedIndex();
            Refresh(mode, mode == EquipmentStripViewMode.Storage && equipped >= 0 ? equipped : 0);
        }

        protected virtual void OnTabChanged(EquipmentStripViewMode viewMode) {
            Refresh(viewMode, 0);
        }

        /// <summary>
        /// The bought item goes to the slot being changed (the wallet's shared buy state keeps it
        /// for the purchase).
        /// </summary>
        protected virtual void OnBuyItem(IUpgradableItem equip) {
            MenuContext.Wallet.SharedBuyState.SlotIndex = _slotInfo.SlotId;
            MenuContext.Wallet.SharedBuyState.MechId = _slotInfo.Mech.Id;
        }

        protected abstract void OnEquipItem(IUpgradableItem upgradeableItem);

        /// <summary>
        /// Reads the slot's fitting items into the model.
        /// </summary>
        protected abstract void UpdateModel(int slotId, MechFullInfo mech);

        private void OnSellItem(IUpgradableItem item) {
            var sellable = item as ISellableItem;
            if (sellable != null) {
                _salePopupSignal.Dispatch(new List<ISellableItem> { sellable });
            }
        }

        /// <summary>
        /// The server's answer for this slot: the mech as the garage now holds it is read again.
        /// </summary>
        private void SlotItemChangedHandler(string mechId, int slot, EquipmentFullInfo item) {
            if (_slotInfo.Mech == null || _slotInfo.Mech.Id != mechId || _slotInfo.SlotId != slot)
                return;
            _slotInfo.Mech = Player.garage.GetMechInfoById(mechId);
            var mode = _view.StripViewMode;
            UpdateModel(slot, _slotInfo.Mech);
            if (mode == EquipmentStripViewMode.Storage || _model.IsEmptyStorage()) {
                Refresh(mode, mode == EquipmentStripViewMode.Storage ? System.Math.Max(0, _model.GetEquippedIndex()) : _view.SelectedIndex);
                return;
            }
            // A bought item stands in the slot now: the storage tab opens on it.
            _view.SetupTab(EquipmentStripViewMode.Storage);
            Refresh(EquipmentStripViewMode.Storage, System.Math.Max(0, _model.GetEquippedIndex()));
        }

        private void Refresh(EquipmentStripViewMode mode, int index) {
            var items = _model.GetItemsFor(mode);
            _view.SetData(items);
            if (items.Count > 0) {
                _view.SelectItem(items[System.Math.Min(System.Math.Max(0, index), items.Count - 1)]);
            }
        }
    }
}
