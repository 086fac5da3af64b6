/*
 * Weapon version of the equipment view. It remembers the last selected stack so each Show rebuilds
 * the buttons for that stack's first item, and button locks go to the buttons widget after the
 * base lock. Show also sends an optional-resources visibility message that is true only on the
 * Shop tab. The mediator's tab handler uses a broader rule: true on every tab except Storage.
 */
using Game;
using Game.Mail;
using Game.Resource;

using MVCS.View.EquipmentStrip.Model;

using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;

namespace MVCS.View.EquipmentStrip {
    public class WeaponEquipmentView : EquipmentView<EquipmentFullInfo> {
        private EquipmentStack _selectedStack;

        public WeaponEquipmentView() {
        }

        protected override void UpdateButtons(EquipmentFullInfo upgradable, EquipmentStripViewMode stripViewMode) {
            ButtonsWidget.SetupButtons(upgradable, stripViewMode);
        }

        public void SetupWindowCaption(int slotId, MechFullInfo mech) {
            var type = mech.GetPrimarySlotType(slotId);
            var slotTypeLocale = EquipmentFlagsUIUtils.GetSlotTypeLocale(type);
            SlotTypeLabel.TrySetText(slotTypeLocale);
            MechNameLabel.May(x => x.Set(mech.GetBalance()));
        }

        protected override void LockButtons(bool needLock) {
            base.LockButtons(needLock);

            ButtonsWidget.SetButtonLock(needLock);
        }

        public override void SelectItem(EquipmentStack selected) {
            // Stored before the base call so Show can later rebuild the buttons for this stack.
            _selectedStack = selected;
            base.SelectItem(selected);
        }

        public override void Show(System.Action onFinallyShowed) {
            base.Show(onFinallyShowed);
            if (_selectedStack != null) {
                // The as-cast passes null when the stack's first item is not an EquipmentFullInfo.
                SetupButtons(_selectedStack.First as EquipmentFullInfo, StripViewMode);
            }

            var isShop = StripViewMode == EquipmentStripViewMode.Shop;
            MailMessenger.AddMessageToInbox(new OptionalResourcesVisibleMailMessage(isShop));
        }
    }
}
