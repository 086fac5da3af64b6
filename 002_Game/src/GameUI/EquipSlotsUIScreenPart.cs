/*
 * Drives the garage part of the screen for preset mechs. It loads the preset mech list, shows one
 * robot tab for each preset, and for the selected mech fills the weapon slot widgets, the upgrade
 * or promote area and the skin button. Selection flows both ways: a tab click calls SelectMech,
 * and OnMechSelected moves the tab and stores the mech in GarageSelectedMech, which
 * ActivateSavedMode later reads to restore the index. An ItemUpdatedMessage about a mech swaps the
 * updated copy into _mechs and rebuilds the 3D list and the info. While the 3D list snaps, the
 * action buttons are blocked.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.UI;
using Game.Core;
using Game.Localization;
using Game.Mail;
using Game.Resource;
using Game.Skin;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class EquipSlotsUIScreenPart : MechInfoListUIScreenPart, IMailSubscriber<ItemUpdatedMessage>
    {
        /// <summary>
        /// Used as indexes into weaponEquipSlots. The values 0 to 4 run LeftBottom, LeftTop, Top,
        /// RightTop, RightBottom, so the array needs at least five entries in that order.
        /// </summary>
        enum OnScreenSlotPosition
        {
            LeftBottom = 0,
            LeftTop,
            Top,
            RightTop,
            RightBottom
        }

        [Tooltip("Provide them in CW order")]
        public UIWeaponEquipSlotController[] weaponEquipSlots;

        /// <summary>
        /// Its tab indexes stand for indexes into _mechs: a click selects that mech, and
        /// OnMechSelected selects the tab with the same index.
        /// </summary>
        public BaseTabController   robotSelectionTabController;

        public ShopActionButtonController upgradeButton;
        public ShopActionButtonController promoteButton;
        /// <summary>
        /// Entries may be null, and every loop over them checks for null.
        /// </summary>
        public ShopActionButtonController[] slotButtons;
        public Button backButton;
        public Button view3DButton;
        public Button infoButton;
        public Button skinButton;
        public Text skinCounterText;

        /// <summary>
        /// SetupUpgradeButton shows at most one of these two groups, or the maxed image instead of
        /// both.
        /// </summary>
        public GameObject   upgradeButtonGroup;
        public GameObject   promoteButtonGroup;

        public Image        maxedUpgradeImage;
        public Sprite       maxedUpgradeRegularIcon;
        public Sprite       maxedUpgradePremiumIcon;

        [SerializeField]
        MVCS.View.UpgradeRushWidget _upgradeRushWidget;

        /// <summary>
        /// Localization key for the promote button's label.
        /// </summary>
        static string KeyPromote = "feature/promote/rankup";


        public override void Update3DMechsList()
        {
            // After the base rebuild, the saved mode selects the mech stored in GarageSelectedMech
            // again.
            base.Update3DMechsList();
            ActivateSavedMode();
        }

        protected override void On3DListStartSnapping(Garage3DMechList list3D)
        {
            // block buttons
            if (upgradeButton != null)
                upgradeButton.SetToSimpleLocked(false);
            if (promoteButton != null)
                promoteButton.SetToLockedState(string.Empty);
            for (int i = 0; i < slotButtons.Length; i++)
            {
                if (slotButtons[i] != null)
                    slotButtons[i].SetToSimpleLocked(false);
            }            
            if (infoButton != null)
            {
                infoButton.interactable = false;
                // Dims the info button to 30% alpha; SetupUpgradeButton restores full alpha when
                // the info is filled again.
                infoButton.image.color = new Color(1f,1f,1f, 0.3f);
            }
        }

        protected override void UpdateMechsList()
        {
            // Entries may be null, and the loops over _mechs skip them.
            _mechs = MenuContext.GaragePresetsService.GetPresetMechs (false);
            InitMechsTabSelect ();
        }

        void InitMechsTabSelect ()
        {
            robotSelectionTabController.HideAllTabs ();

            // Hides every tab, then shows tabs by array position from 0 to count-1; ShowTab
            // returns without effect for positions past the end of the tab array.
            for (int i = 0; i < MenuContext.GaragePresetsService.GetPresetMechsCount (); i++) {
                robotSelectionTabController.ShowTab (i);
            }
        }

        protected override void SubscribeToComponets()
        {
            base.SubscribeToComponets();
            robotSelectionTabController.onTabClicked += OnRobotTabSelected;
            // Paired with the Unsubscribe in UnsubscribeFromComponents, so messages stop arriving
            // once the components are released.
            MailMessenger.Subscribe<ItemUpdatedMessage>(this);
        }

        protected override void UnsubscribeFromComponents()
        {
            base.UnsubscribeFromComponents();
            robotSelectionTabController.onTabClicked -= OnRobotTabSelected;
            MailMessenger.Unsubscribe<ItemUpdatedMessage>(this);
        }

        public void MailReceived(ItemUpdatedMessage message)
        {
            // Updates to anything other than a mech are ignored.
            MechFullInfo mech = message.Item as MechFullInfo;
            if(mech == null)
                return;

            // Clears the cached instance for this mech before the 3D list is rebuilt.
            MechsInstancesCache.instance.DestroyCache(mech);

            for (int i = 0; i < _mechs.Count; i++)
            {
                if(_mechs[i] == null) continue;

                // Matched by Id, so the updated object replaces the stale one at the same index.
                // Only the first match is replaced, and with no match the list stays as it was.
                if(_mechs[i].Id.Equals(mech.Id))
                {
                    _mechs[i] = mech;
                    break;
                }
            }

            _mechsList3D.mechs = _mechs;

            // The rebuild also runs ActivateSavedMode, which selects the stored mech again.
            Update3DMechsList();
      
            UpdateMechInfo();
        }

        protected override void ActivateSavedMode()
        {
            for (int i = 0; i < _mechs.Count; i++)
            {
                MechFullInfo mech = _mechs[i];
                // If no mech matches the stored Id, _selectedMechIndex keeps its previous value.
                if (mech != null && mech.Id == MenuContext.CoreGameUI.GarageSelectedMech.Id)
                {
                    _selectedMechIndex = i;
                    break;
                }
            }
            
            SelectMech(_selectedMechIndex);

            MakeSelectedMechVisible(true);
        }

        protected override void FillMechInfo(MechFullInfo mech)
        {
            base.FillMechInfo(mech);

            for (int i = 0; i < slotButtons.Length; i++)
            {
                if (slotButtons[i] != null)
                    slotButtons[i].SetToSimpleLocked(true);
            }

            // Order: slots first, then the upgrade area (which also turns the info button back
            // on), then the skin button.
            SetupSlotsTabs(mech);

            SetupUpgradeButton(mech);

            SetupSkinButton(mech);
        }

        /// <summary>
        /// Hides both groups and the maxed image first, so a null mech leaves all three hidden. For
        /// a non-null mech exactly one is shown again.
        /// </summary>
        void SetupUpgradeButton(MechFullInfo mech)
        {
            _upgradeRushWidget.Setup(mech);

            if (upgradeButton != null)
            {
                upgradeButtonGroup.SetActive(false);
                promoteButtonGroup.SetActive(false);
                maxedUpgradeImage.gameObject.SetActive(false);

                if (mech != null)
                {
                    // The checks run in order: an upgrade in progress, shown as a timer with a
                    // hard-currency skip cost, comes before promotion, and promotion comes before
                    // a normal upgrade.
                    if (mech.IsUpgrading)
                    {
                        upgradeButtonGroup.SetActive(true);
                        upgradeButton.SetToTimerState(mech.GetUpgradeSkipHCCost(), Price.CurrencyType.HARD, mech.UpgradeRestTimeSec);
                    }
                    else if (mech.NextUpgradeRank)
                    {
                        promoteButtonGroup.SetActive(true);

                        // Below the mech's minimum level, the promote button stays locked and
                        // shows the required level.
                        if (mech.MinPlayerLevel > Player.level)
                        {
                            promoteButton.SetToLockedState(string.Format(Localization.GetText("NeedLvl"), mech.MinPlayerLevel));
                        }
                        else
                        {
                            promoteButton.SetToSimpleState(Localization.GetText(KeyPromote));
                        }
                    }
                    else if (mech.IsUpgradable)
                    {
                        upgradeButtonGroup.SetActive(true);

                        // The lock uses the next level's minimum, not the current mech's. For
                        // example, if the next level needs 8, a level 6 player sees the lock even
                        // though the current mech allows level 5.
                        MechFullInfo nextMech = mech.CloneNextLevel() as MechFullInfo;
                        if (nextMech.MinPlayerLevel > Player.level)
                        {
                            upgradeButton.SetToLockedState(string.Format(Localization.GetText("NeedLvl"), nextMech.MinPlayerLevel));
                        }
                        else
                        {
                            upgradeButton.SetToSimpleState(Localization.GetText("Upgrade"));
                        }
                    }
                    else
                    {   // Max level and upgraded
                        // Reached when the mech is neither upgrading, promotable nor upgradable;
                        // the icon depends on whether it is premium.
                        maxedUpgradeImage.gameObject.SetActive(true);

                        if(mech.IsPremium)
                        {
                            maxedUpgradeImage.sprite = maxedUpgradePremiumIcon;
                        }
                        else
                        {
                            maxedUpgradeImage.sprite = maxedUpgradeRegularIcon;
                        }
                    }
                }
            }

            // Runs for a null mech too, undoing the dimming from On3DListStartSnapping.
            if(infoButton != null)
            {
                infoButton.interactable = true;
                infoButton.image.color = new Color(1f,1f,1f, 1f);
            }
        }

        void SetupSlotsTabs(MechFullInfo mech)
        {
            // Every widget starts hidden, and only the slots the mech has are shown again.
            HideAllSlots();
            
            if (mech != null)
            {
                // The mapping is mirrored: the mech's right-side slots appear on the screen's
                // left, and its LeftBottom slot on the screen's right.
                SetSlotInfo(weaponEquipSlots[(int)OnScreenSlotPosition.LeftBottom], mech, MechFullInfo.EquipmentSlotPosition.RightBottom);
                SetSlotInfo(weaponEquipSlots[(int)OnScreenSlotPosition.LeftTop], mech, MechFullInfo.EquipmentSlotPosition.RightTop);

                bool rightBottomActive = SetSlotInfo(weaponEquipSlots[(int)OnScreenSlotPosition.RightBottom], mech, MechFullInfo.EquipmentSlotPosition.LeftBottom);

                // Top takes RightTop when it holds a weapon; LeftTop then falls back to
                // RightBottom, or to the screen's Top when LeftBottom has filled RightBottom already.
                bool topSlotActive = SetSlotInfo(weaponEquipSlots[(int)OnScreenSlotPosition.RightTop], mech, MechFullInfo.EquipmentSlotPosition.Top);
                
                // Example: a mech with LeftBottom, Top and LeftTop slots fills the screen's
                // RightBottom and RightTop, so LeftTop goes to the screen's Top. Without a Top
                // slot, LeftTop takes the screen's RightTop. An ability slot counts as empty here.
                SetSlotInfo(weaponEquipSlots[topSlotActive ? (rightBottomActive ? (int)OnScreenSlotPosition.Top : (int)OnScreenSlotPosition.RightBottom) : (int)OnScreenSlotPosition.RightTop], mech,
                    MechFullInfo.EquipmentSlotPosition.LeftTop);

                // WARNING: this logic will activate eq slots one by one in order, first RightBottom, then RightTop,
                // and the screen's Top only when both are taken

            }
        }

        /// <summary>
        /// Returns true only when the mech has this slot (GetSlotIndex returns -1 when it doesn't)
        /// and the slot isn't an ability slot. Any other primary type keeps the widget's previous
        /// slotType but still receives the equipment and the index.
        /// </summary>
        bool SetSlotInfo(UIWeaponEquipSlotController slotTab, MechFullInfo mech, MechFullInfo.EquipmentSlotPosition slotPosition)
        {
            int slotIdx = mech.GetSlotIndex(slotPosition);
            
            if (slotIdx > -1)
            {
                slotTab.SetVisible(true);
                switch (mech.GetPrimarySlotType(slotIdx))
                {
                    case EquipmentFlags.SlotRegular:
                        slotTab.slotType = UIWeaponEquipSlotController.VisualSlotType.Light;
                        break;
                    case EquipmentFlags.SlotMid:
                        slotTab.slotType = UIWeaponEquipSlotController.VisualSlotType.Medium;
                        break;
                    case EquipmentFlags.SlotHeavy:
                        slotTab.slotType = UIWeaponEquipSlotController.VisualSlotType.Heavy;
                        break;
                    case EquipmentFlags.SlotAbility:
                        slotTab.SetVisible(false);
                        return false;
                }

                slotTab.equipment = mech.GetEquipmentInSlot(slotIdx);
                slotTab.slotIdx = slotIdx;
                return true;
            }
            else
            {
                slotTab.SetVisible(false);
                return false;
            }
        }

        void SetupSkinButton(MechFullInfo mech)
        {
            // With skins off, the 3D view button takes the skin button's place; with skins on,
            // exactly one of the two is shown.
            if (!Player.skinsEnabled)
            {
                skinButton.gameObject.SetActive(false);
                view3DButton.gameObject.SetActive(true);
                return;
            }

            List<SkinTypeMessage> skins = SkinAdapter.GetSkins(mech.TypeId);

            bool exist = false;
            foreach (SkinTypeMessage skin in skins)
            {
                // A shop skin counts only if a skin resource with that full id exists.
                if (skin.inShop && ResourceProvider<ISkin>.instance.GetIndex(AbstractFullInfo.FullSkinId(_selectedMech.TypeId, skin.id)) != -1)
                {
                    exist = true;
                    break;
                }
            }
            // The skin button appears when a shop skin exists or when the mech owns more than one
            // skin.
            bool isShowSkinButton = exist || (mech.AcquiredSkins != null && mech.AcquiredSkins.Count > 1);
            skinButton.gameObject.SetActive(isShowSkinButton);
            view3DButton.gameObject.SetActive(!isShowSkinButton);
            if (isShowSkinButton)
            {
                int counter = 0;
                bool ignoreAcquired = mech.AcquiredSkins == null;
                foreach (SkinTypeMessage skin in skins)
                {
                    // Skins that aren't in the shop count only if currently applied or acquired;
                    // with no acquired list, only the applied skin counts.
                    if (!skin.inShop && !mech.SkinId.Equals(AbstractFullInfo.FullSkinId(mech.TypeId, skin.id)))
                    {
                        if (ignoreAcquired || mech.AcquiredSkins.Find(s => { return s.Equals(skin.id); }) == null)
                            continue;
                    }

                    int idx = ResourceProvider<ISkin>.instance.GetIndex(AbstractFullInfo.FullSkinId(mech.TypeId, skin.id));
                    if (idx != -1)
                        ++counter;
                }
                // One is subtracted before display, so four countable skins show 3.
                skinCounterText.text = (counter - 1).ToString();
            }
        }

        protected override void RefreshMechsInfo()
        {
            base.RefreshMechsInfo();
        }

        #region dragging
        
        /// <summary>
        /// Left empty, so dragging on this screen has no effect.
        /// </summary>
        protected override void OnDrag(Vector2 screenPercentOffset)
        {
        }
        
        protected override void OnStartDragging()
        {
        }
        
        protected override void OnFinishDragging()
        {
        }

        #endregion
        
        
        #region buttons callbacks

        public void OnNextRobotButtonClicked()
        {
            // SwitchMech receives the step: +1 for next here, -1 for previous below.
            SwitchMech(1);
        }

        public void OnInfoButtonClicked()
        {
            ShowMechInfoPopup();
        }

        void ShowMechInfoPopup()
        {
            UniversalPopup.CreateSimple(_selectedMech.Name, _selectedMech.Description);
        }

        public void OnPrevRobotButtonClicked()
        {
            SwitchMech(-1);
        }

        public void OnUpgradeButtonClicked()
        {
            if (_selectedMech == null)
                return;

            BaseUIScreenPartUtils.OnUpgradeButtonClicked(_selectedMech, "mech_switch");
        }

        public void OnHangarButtonClicked()
        {
            // Clears the saved state before going to the garage, while OnMechViewClick saves it
            // before opening the mech view.
            ClearSavedState();
            UIScreen.Show(ScreensManager.Screens.Garage);
        }

        public void OnMechViewClick()
        {
            SaveState();
            UIScreen.Show(ScreensManager.Screens.MechView);
        }

        public void OnWeaponSlotClicked(int index)
        {
            // Stores the mech at _selectedMechIndex first. The signal then carries the mech's slot
            // index held by the clicked widget, not the widget's position.
            MenuContext.CoreGameUI.GarageSelectedMech = _mechs[_selectedMechIndex];
            MenuContext.ChangeEquipmentSignal.Dispatch(
                new MVCS.Controller.EquipmentSlotInfo()
                {
                    SlotId = weaponEquipSlots[index].slotIdx
                });
        }


        void OnRobotTabSelected(int index)
        {
            SelectMech(index);

            MakeSelectedMechVisible(true);
        }
        
        protected override void OnMechSelected()
        {
            base.OnMechSelected();

            // Keeps the tabs in step when selection changes elsewhere, such as through the next
            // and previous buttons. SelectTab raises no events, so this doesn't loop back into
            // OnRobotTabSelected.
            robotSelectionTabController.SelectTab(_selectedMechIndex);

            MenuContext.CoreGameUI.GarageSelectedMech = _selectedMech;
        }

        protected override void OnDoubleClick (int slot)
        {
            // A double click opens the info popup only for the mech that is already selected.
            if (_selectedMechIndex == slot) {
                ShowMechInfoPopup ();
            }
        }

        protected override void OnSingleClick (int slot)
        {
        }

        void HideAllSlots()
        {
            // Every element is dereferenced, so the array can hold no nulls.
            foreach(UIWeaponEquipSlotController slot in weaponEquipSlots)
            {
                slot.SetVisible(false);
            }
        }

        #endregion
    }
}
