/*
 * Links the weapon equipment view to the stacker model for one weapon slot. Initial setup sets the
 * caption and loads equipment into the model before the shared setup runs. Equipping toggles the
 * item in the slot, and buying passes the slot and item to the equipment service. Tab changes send
 * a message telling whether optional resources should be visible.
 */
using BattleMechs.Client.Message;

using Game;
using Game.Core;
using Game.Mail;
using Game.Resource;

using GameUI;

using MVCS.View.EquipmentStrip.Model;

using Solvovel.App.Utils.Extensions;

using UnityEngine;

namespace MVCS.View.EquipmentStrip {
    public class WeaponEquipmentMediator : EquipmentMediator<WeaponEquipmentView, EquipmentFullInfo> {
        public WeaponEquipmentMediator() {
        }

        protected override UpgradeType RelatedUpgradeType { get { return UpgradeType.WEAPON; } }

        protected override void InitialSetup() {
            _view.SetupWindowCaption(_slotInfo.SlotId, _slotInfo.Mech);
            _model.UpdateEquip(_slotInfo.SlotId, _slotInfo.Mech);
            base.InitialSetup();
        }

        protected override void OnTabChanged(EquipmentStripViewMode viewMode) {
            base.OnTabChanged(viewMode);

            // Visibility is true on every tab except Storage.
            MailMessenger.AddMessageToInbox(new OptionalResourcesVisibleMailMessage(viewMode != EquipmentStripViewMode.Storage));
        }

        protected override void OnEquipItem(IUpgradableItem upgradeableItem) {
            // The cast throws InvalidCastException if an item other than EquipmentFullInfo reaches
            // this method.
            var item = (EquipmentFullInfo)upgradeableItem;
            MenuContext.Equipments.ToggleItemInSlot(_slotInfo.Mech.Id, _slotInfo.SlotId, item);
        }

        /// <summary>
        /// The base handling runs before the purchase request. The second callback clears the
        /// wallet's shared buy state, and the first does nothing.
        /// </summary>
        protected override void OnBuyItem(IUpgradableItem equip) {
            base.OnBuyItem(equip);
            MenuContext.Equipments.BuyItem(
                _slotInfo.Mech.Id,
                _slotInfo.SlotId,
                equip,
                "weapon_equip_screen",
                ()=> { },
                ()=> { MenuContext.Wallet.SharedBuyState.Clear(); });
        }

        protected override void UpdateModel(int slotId, MechFullInfo mech) {
            // Reloads the same equipment data as InitialSetup, for the given slot and mech.
            _model.UpdateEquip(slotId, mech);
        }
    }
}
