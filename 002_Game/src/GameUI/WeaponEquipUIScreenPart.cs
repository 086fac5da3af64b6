/*
 * Lets the player pick an item for one slot of the garage's selected mech, either from the depot
 * (owned free items that fit the slot) or from the shop, with the two sources shown as tabs. The
 * static payload from SetPayload is parsed on each show to restore mode, slot, scroll position and
 * an item to focus. On hide, the position and mode are written back into that same dictionary so
 * the screen reopens where it was left. Every list selection goes through FillEquipmentInfo, which
 * fills the stats panel and shards block and picks the visible button group. Focus and scroll
 * animations lock tagged buttons, and a slot change refreshes the mech and returns to the previous
 * screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Assets;
using Game.Core;
using Game.Mail;
using Game.Shards;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class WeaponEquipUIScreenPart : BaseUIScreenPart, IMailSubscriber<ItemUpdatedMessage>, IDataProvider,
        IMailSubscriber<ItemSoldMessage>
    {
        /// <summary>
        /// Chooses which button groups SwitchButtonsMode activates; SetAndUpgrade and SetAndPromote
        /// share the set-and-upgrade group and differ only in whether the upgrade or the promote
        /// subgroup is shown.
        /// </summary>
        public enum ButtonsMode
        {
            SetAndUpgrade,
            SingleSetup,
            SingleBuy,
            SetAndPromote
        }

        /// <summary>
        /// The numeric values double as tab indices in weaponListTabs (Depot 0, Shop 1); Undefined
        /// means no tab has been decided yet and InitScreen must choose one.
        /// </summary>
        public enum Mode
        {
            Depot,
            Shop,
            Undefined
        }

        public Garage3DMechListSettings settings;
        public BaseInfoPanel equipmentInfoPanel;

        [SerializeField] private ItemNameAndLevelBlock _equipInfoUi;
        public BaseTabController weaponListTabs;

        public GameObject setAndUpgradeButtonsGroup;
        public GameObject setButtonsGroup;
        public GameObject buyButtonsGroup;
        public GameObject upgradeButtonGroup;
        public GameObject promoteButtonGroup;

        public Button saleButton;

        public ShopActionButtonController[] toggleEquipmentButtons;
        public ShopActionButtonController upgradeButton;
        public ShopActionButtonController promoteButton;
        public ShopActionButtonController buyButton;
        public Button infoButton;

        public Sprite equipSprite;
        public Sprite unequipSprite;
        public EquipmentsListView equipmentsListView;
        public ShardsGarageBlockPanel ShardsGarageBlockPanel;

        /// <summary>
        /// Stays Undefined until a payload or InitScreen sets it, so a first show without a "Mode"
        /// entry lets InitScreen choose the tab.
        /// </summary>
        private Mode _currentMode = Mode.Undefined;

        /// <summary>
        /// Buttons carrying this tag are collected anew by every lockUnlockButtons call; a
        /// non-empty _buttonsToLock at show time triggers LockUi again.
        /// </summary>
        [SerializeField] private string _lockableButtonTag = "LockableButton";
        private List<ShopActionButtonController> _buttonsToLock = null;

        /// <summary>
        /// Filled by ParsePayload from the "Slot", "Position" and "Selected" payload entries.
        /// </summary>
        private int _selectedEquipmentSlot;
        private float _parsedNormalizedPosition;
        private string _parsedSelectedItem;

        private EquipmentFullInfo _selectedEquipment;
        protected List<EquipmentFullInfo> _equipments;
        protected Garage3DMechList _mechsList3D;

        /// <summary>
        /// The item last drawn into the info panel; compared by reference to skip rebuilding, and
        /// read by SwitchButtonsMode to hide the sale button for equipped items.
        /// </summary>
        protected EquipmentFullInfo _alreadySelectedItem;

        private ButtonsMode _currentButtonsMode;

        /// <summary>
        /// Non-null while a tab-switch fade is running; OnWeaponListTabChanged ignores tab changes
        /// until Switch clears it in the fade-in callback.
        /// </summary>
        private Coroutine _switchCoroutine;
        private bool _uiLocked;
        /// <summary>
        /// Raised only around programmatic list updates so OnSelectedItemChanged stays silent for
        /// selections the user did not make.
        /// </summary>
        private bool _muteItemSelectedEventSound;

        private const string _lockedByLeagueScore = "league/lock_shop";
        private static string KeyPromote = "feature/promote/rankup";

        /// <summary>
        /// Applies this screen's settings to the shared 3D list and resets its scroll; the mechs
        /// themselves are loaded by Refresh3DBackground on show.
        /// </summary>
        public virtual void AttachMechList(Garage3DMechList list)
        {
            _mechsList3D = list;
            _mechsList3D.ApplySettings(settings);
            _mechsList3D.scrollValue = 0;
        }

        public virtual void DetachMechList()
        {
            if (_mechsList3D != null)
            {
                _mechsList3D.mechs = null;
                _mechsList3D = null;
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance and outlives a hide; it must have been set at
        /// least once before the screen is shown, because ParsePayload and OnHideActions
        /// dereference it.
        /// </summary>
        private static Dictionary<string, string> _lastPayload;

        /// <summary>
        /// A null payload is ignored, which keeps the previous one, including the position and mode
        /// saved by the last hide.
        /// </summary>
        public void SetPayload(Dictionary<string, string> payload)
        {
            if (payload != null)
            {
                _lastPayload = payload;
            }
        }

        /// <summary>
        /// An unparsable "Mode" leaves _currentMode unchanged, while int.Parse and float.Parse
        /// throw on malformed "Slot" or "Position" text. Both the float parse here and the ToString
        /// in OnHideActions use the current culture, so a saved position such as "0,5" round-trips
        /// on a comma-decimal locale.
        /// </summary>
        private void ParsePayload()
        {
            string value;
            if (_lastPayload.TryGetValue("Mode", out value))
            {
                Mode result;
                if (value.TryParseSafe(out result))
                {
                    _currentMode = result;
                }
            }

            if (_lastPayload.TryGetValue("Slot", out value))
            {
                _selectedEquipmentSlot = int.Parse(value);
            }

            if (_lastPayload.TryGetValue("Position", out value))
            {
                _parsedNormalizedPosition = float.Parse(value);
            }

            // When the key is absent, TryGetValue sets the field to null, so MakeIntent does
            // nothing.
            _lastPayload.TryGetValue("Selected", out _parsedSelectedItem);
        }

        /// <summary>
        /// The depot tab is usable only when the slot has free owned items; otherwise it is
        /// disabled and a requested Depot mode falls back to Undefined. Example: payload Mode=Depot
        /// with no free items, so mode becomes Undefined and the Shop tab is selected. SwitchMode
        /// is forced so the list rebuilds even when the mode is unchanged.
        /// </summary>
        private void InitScreen()
        {
            var mech = MenuContext.CoreGameUI.GarageSelectedMech;
            var slotFlags = (int) mech.GetSlotFlags(_selectedEquipmentSlot);
            var itemsInSlot = Player.equipment.GetFreeEquipment(mech.Id, _selectedEquipmentSlot, slotFlags, true, false)
                .Count;
            var hasFreeItems = itemsInSlot > 0;
            if (!hasFreeItems)
            {
                weaponListTabs.DisableTab((int) Mode.Depot);
                if (_currentMode == Mode.Depot)
                {
                    _currentMode = Mode.Undefined;
                }
            }

            if (_currentMode == Mode.Undefined)
            {
                if (hasFreeItems)
                {
                    weaponListTabs.EnableTab((int) Mode.Depot);
                    SwitchMode(Mode.Depot, true);
                    weaponListTabs.SelectTab((int) Mode.Depot);
                }
                else
                {
                    SwitchMode(Mode.Shop, true);
                    weaponListTabs.SelectTab((int) Mode.Shop);
                }
            }
            else
            {
                if (hasFreeItems)
                {
                    weaponListTabs.EnableTab((int) Mode.Depot);
                }

                weaponListTabs.EnableTab((int) _currentMode);
                SwitchMode(_currentMode, true);
                weaponListTabs.SelectTab((int) _currentMode);
            }

            // Restored after SwitchMode has rebuilt the list, since the rebuild selects index 0.
            equipmentsListView.horizontalNormalizedPosition = _parsedNormalizedPosition;
        }

        /// <summary>
        /// Events are subscribed before InitScreen so selection events raised while the list fills
        /// are handled. The payload must be parsed before InitScreen reads mode and slot, and
        /// MakeIntent runs last because it searches the freshly built _equipments.
        /// </summary>
        protected override void OnShowActions()
        {
            base.OnShowActions();
            if ((_buttonsToLock != null) && (_buttonsToLock.Count > 0))
            {
                LockUi();
            }

            SubscribeToEvents();
            Refresh3DBackground();
            ParsePayload();
            InitScreen();

            MakeIntent();
        }

        /// <summary>
        /// One-shot focus on the item whose TypeId came in the "Selected" entry; FindIndex gives -1
        /// when it is missing, and that value is passed to FocusOn as is.
        /// </summary>
        private void MakeIntent()
        {
            if (string.IsNullOrEmpty(_parsedSelectedItem))
            {
                return;
            }

            var index = _equipments.FindIndex(x => x.TypeId == _parsedSelectedItem);
            equipmentsListView.FocusOn(index, false);
            _parsedSelectedItem = null;
        }

        /// <summary>
        /// Saves scroll position and mode so the next show restores them, and clears the wallet's
        /// shared buy state that OnBuyButtonClicked fills.
        /// </summary>
        protected override void OnHideActions()
        {
            base.OnHideActions();
            UnSubscribeFromEvents();

            _lastPayload["Position"] = equipmentsListView.horizontalNormalizedPosition.ToString(System.Globalization
                .CultureInfo.CurrentCulture.NumberFormat);
            _lastPayload["Mode"] = _currentMode.ToString();

            MenuContext.Wallet.May(x =>
            {
                x.SharedBuyState.Clear();
            });
        }

        private void SubscribeToEvents()
        {
            weaponListTabs.onTabChanged += OnWeaponListTabChanged;
            equipmentsListView.onSelectedItemChanged += OnSelectedItemChanged;

            equipmentsListView.onFocusLaunched += OnFocusLaunched;
            equipmentsListView.onFocusFinished += OnFocusFinished;
            equipmentsListView.onFocusCanceled += OnFocusCanceled;

            equipmentsListView.onScrollLaunched += OnScrollLaunched;
            equipmentsListView.onScrollFinished += OnScrollFinished;

            equipmentsListView.onSelectedItemDoubleClick += OnSelectedItemDoubleClick;

            MenuContext.Equipments.onSlotItemChanged += OnSlotItemChanged;

            MailMessenger.Subscribe<ItemUpdatedMessage>(this);
            MailMessenger.Subscribe<ItemSoldMessage>(this);
        }

        /// <summary>
        /// Must mirror SubscribeToEvents exactly; MenuContext.Equipments is null-checked because it
        /// may already be gone when the screen hides.
        /// </summary>
        private void UnSubscribeFromEvents()
        {
            weaponListTabs.onTabChanged -= OnWeaponListTabChanged;
            equipmentsListView.onSelectedItemChanged -= OnSelectedItemChanged;

            equipmentsListView.onFocusLaunched -= OnFocusLaunched;
            equipmentsListView.onFocusFinished -= OnFocusFinished;
            equipmentsListView.onFocusCanceled -= OnFocusCanceled;

            equipmentsListView.onScrollLaunched -= OnScrollLaunched;
            equipmentsListView.onScrollFinished -= OnScrollFinished;

            equipmentsListView.onSelectedItemDoubleClick -= OnSelectedItemDoubleClick;

            if (MenuContext.Equipments != null)
            {
                MenuContext.Equipments.onSlotItemChanged -= OnSlotItemChanged;
            }

            MailMessenger.Unsubscribe<ItemUpdatedMessage>(this);
            MailMessenger.Unsubscribe<ItemSoldMessage>(this);
        }

        /// <summary>
        /// Focus and scroll animations lock the buttons for their duration; finishing or cancelling
        /// unlocks them.
        /// </summary>
        private void OnFocusLaunched()
        {
            LockUi();
        }

        private void OnFocusFinished()
        {
            UnlockUi();
        }

        private void OnFocusCanceled()
        {
            UnlockUi();
        }

        private void OnScrollLaunched()
        {
            LockUi();
        }

        private void OnScrollFinished()
        {
            UnlockUi();
        }

        /// <summary>
        /// Index -1 means nothing is selected and is ignored; otherwise the selected view's data
        /// becomes _selectedEquipment and is drawn.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            var selectedEquipmentIndex = equipmentsListView.SelectedItemIndex;
            if (selectedEquipmentIndex == -1) return;

            if (UISoundsController.instance != null && !_muteItemSelectedEventSound)
            {
                UISoundsController.instance.PlaySound(UISounds.WarehouseModulesSwitch);
            }

            _selectedEquipment = equipmentsListView.Items[equipmentsListView.SelectedItemIndex].Data;

            FillEquipmentInfo(_selectedEquipment);
        }

        /// <summary>
        /// In the shop a double-click only shows item info; in the depot it equips the selected
        /// item straight into the current slot.
        /// </summary>
        private void OnSelectedItemDoubleClick()
        {
            if (_currentMode == Mode.Shop)
            {
                OnInfoButtonClicked();
            }
            else
            {
                MenuContext.Equipments.EquipItemInSlot(MenuContext.CoreGameUI.GarageSelectedMech.Id,
                    _selectedEquipmentSlot, _selectedEquipment);
            }
        }

        /// <summary>
        /// The Unity bool check also treats a destroyed list as absent; the list gets the preset
        /// mechs and snaps to the garage's selected mech.
        /// </summary>
        private void Refresh3DBackground()
        {
            if (_mechsList3D)
            {
                _mechsList3D.mechs = MenuContext.GaragePresetsService.GetPresetMechs(true);
                _mechsList3D.SelectMechAndSnap(MenuContext.CoreGameUI.GarageSelectedMech.Id);
            }
        }

        /// <summary>
        /// Undefined matches no case and leaves _equipments as it was.
        /// </summary>
        protected virtual void UpdateEquipmentList()
        {
            switch (_currentMode)
            {
                case Mode.Shop:
                    _equipments = EquipmentAdapter.GetShopEquipment
                        (MenuContext.CoreGameUI.GarageSelectedMech.GetSlotFlags(_selectedEquipmentSlot));
                    break;
                case Mode.Depot:
                    _equipments = Player.equipment.GetFreeEquipment(MenuContext.CoreGameUI.GarageSelectedMech.Id,
                        _selectedEquipmentSlot, (int) MenuContext.CoreGameUI.GarageSelectedMech
                            .GetSlotFlags(_selectedEquipmentSlot), true, false);
                    break;
            }
        }

        /// <summary>
        /// With keepItemIndex the old index is clamped to the new length: index 5 after a sale
        /// leaves five items (0..4), so 4 is selected; an empty list gives Min(5, -1) = -1. Without
        /// it the first item is selected.
        /// </summary>
        protected virtual void UpdateEquipmentUIList(bool keepItemIndex)
        {
            UpdateEquipmentList();
            var indexToSelect = keepItemIndex
                ? Mathf.Min(equipmentsListView.SelectedItemIndex, _equipments.Count - 1)
                : 0;
            _muteItemSelectedEventSound = true;
            equipmentsListView.UpdateItems(_equipments, indexToSelect);
            _muteItemSelectedEventSound = false;
        }

        /// <summary>
        /// Returns early only when the mode is unchanged and no force is asked. After the rebuild
        /// the list's own selection is read back, which may be -1 on an empty list, so the info
        /// panel is filled only when an item is actually selected.
        /// </summary>
        private void SwitchMode(Mode newMode, bool forceUpdate)
        {
            if ((_currentMode == newMode) && !forceUpdate) return;

            Action update = () =>
            {
                _currentMode = newMode;
                if (_currentMode == Mode.Depot)
                {
                    MailMessenger.AddMessageToInbox
                        (new
                            OptionalResourceMailMessage(new[] {Price.CurrencyType.HARD
                                , Price.CurrencyType.SOFT})); //show up SOFT and HC balance resource indicators
                }

                UpdateEquipmentUIList(false);
                _selectedEquipment = null;

                var selectedEquipmentIndex = equipmentsListView.SelectedItemIndex;
                if (selectedEquipmentIndex != -1) _selectedEquipment = _equipments[selectedEquipmentIndex];
                if (_selectedEquipment != null) FillEquipmentInfo(_selectedEquipment);
            };

            update();
        }

        private void SwitchButtonsMode(ButtonsMode newMode)
        {
            SwitchButtonsMode(newMode, true);
        }

        /// <summary>
        /// The one-argument overload always forces. The sale button appears only for owned-item
        /// modes, when the server enables sales and the drawn item is not equipped. It reads
        /// _alreadySelectedItem, so FillEquipmentInfoPanel must run before this, as
        /// FillEquipmentInfo does.
        /// </summary>
        private void SwitchButtonsMode(ButtonsMode newMode, bool force)
        {
            if (force || _currentButtonsMode != newMode)
            {
                setAndUpgradeButtonsGroup.SetActive((newMode == ButtonsMode.SetAndUpgrade) ||
                                                    (newMode == ButtonsMode.SetAndPromote));
                setButtonsGroup.SetActive(newMode == ButtonsMode.SingleSetup);
                buyButtonsGroup.SetActive(newMode == ButtonsMode.SingleBuy);
                upgradeButtonGroup.SetActive(newMode == ButtonsMode.SetAndUpgrade);
                promoteButtonGroup.SetActive(newMode == ButtonsMode.SetAndPromote);

                saleButton.gameObject.SetActive(((newMode == ButtonsMode.SetAndUpgrade) ||
                                                 (newMode == ButtonsMode.SetAndPromote) ||
                                                 (newMode == ButtonsMode.SingleSetup))
                                                && Player.serverCustomParamsData.itemsSaleEnabled
                                                && !_alreadySelectedItem.IsEquipped);
            }
        }

        /// <summary>
        /// Sets label and icon on every toggle button; SetToSimpleLocked(false) is the locked
        /// state, as lockUnlockButtons passes !lockButtons, so a locked UI is re-applied after the
        /// state change.
        /// </summary>
        private void SetEquipButtonToUnequip(bool setUnequip)
        {
            var buttons = toggleEquipmentButtons;
            for (var i = 0; i < buttons.Length; i++)
            {
                var button = buttons[i];
                button.SetToSimpleState(Game.Localization.Localization.GetText(setUnequip ? "Unequip" : "Equip", true));
                button.SetBaseIcon(setUnequip ? unequipSprite : equipSprite);
                if (_uiLocked)
                {
                    button.SetToSimpleLocked(false);
                }
            }
        }

        /// <summary>
        /// Both lock and unlock are idempotent through _uiLocked, so repeated focus or scroll
        /// events do not rescan the scene.
        /// </summary>
        private void LockUi()
        {
            if (_uiLocked) return;
            _uiLocked = true;
            lockUnlockButtons(true);
        }

        private void UnlockUi()
        {
            if (!_uiLocked) return;
            _uiLocked = false;
            lockUnlockButtons(false);
        }

        /// <summary>
        /// The tagged buttons are collected anew each call, because FindGameObjectsWithTag returns
        /// only active objects and the visible groups change. SetToSimpleLocked(true) unlocks. The
        /// info button is dimmed to 30% alpha while locked.
        /// </summary>
        private void lockUnlockButtons(bool lockButtons)
        {
            _buttonsToLock = new List<ShopActionButtonController>();
            var model = GameObject.FindGameObjectsWithTag(_lockableButtonTag);
            foreach (var go in model)
            {
                var button = go.GetComponent<ShopActionButtonController>();
                if (button != null)
                {
                    _buttonsToLock.Add(button);
                }
            }

            foreach (var button in _buttonsToLock)
            {
                button.SetToSimpleLocked(!lockButtons);
            }

            if (infoButton != null)
            {
                infoButton.interactable = !lockButtons;
                infoButton.image.color = new Color(1f, 1f, 1f, lockButtons ? 0.3f : 1f);
            }

            if (saleButton != null)
            {
                saleButton.interactable = !lockButtons;
            }
        }

        /// <summary>
        /// The screen is frozen first, the mode is switched unforced while faded out, and
        /// _switchCoroutine is cleared only in the fade-in callback, so no second switch can start
        /// mid-transition.
        /// </summary>
        private IEnumerator Switch(int tabIdx)
        {
            yield return StartCoroutine(MenuContext.CoreGameUI.UIRoot.FadeInOutController.FreezeScreen());

            MenuContext.CoreGameUI.UIRoot.FadeInOutController.StartFadeOut(() =>
            {
                SwitchMode((Mode) tabIdx, false);

                MenuContext.CoreGameUI.UIRoot.FadeInOutController.StartFadeIn(() => { _switchCoroutine = null; });
            });
        }

        /// <summary>
        /// The tab index is cast straight to Mode, relying on the enum values matching the tab
        /// order.
        /// </summary>
        private void OnWeaponListTabChanged(int tabIdx)
        {
            if (_switchCoroutine != null || tabIdx == (int) _currentMode) return;

            _switchCoroutine = StartCoroutine(Switch(tabIdx));
        }

        /// <summary>
        /// The mech is looked up before the update so the new item can be applied to it locally.
        /// Its cached instance is then destroyed so the 3D model is rebuilt, and the screen returns
        /// to the previous one once the updated info for the garage's selected mech arrives.
        /// </summary>
        private void OnSlotItemChanged(string mechId, int slotIdx, EquipmentFullInfo newItem)
        {
            var mech = Player.garage.GetMechInfoById(mechId);
            MenuContext.Mechs.UpdateMech
            (MenuContext.CoreGameUI.GarageSelectedMech.Id,
                delegate(MechFullInfo newMechInfo)
                {
                    MenuContext.CoreGameUI.GarageSelectedMech = newMechInfo;
                    if (mech != null)
                    {
                        mech.LocalSetEquipmentInSlot(slotIdx, newItem);
                        MechsInstancesCache.instance.DestroyCache(mech);
                    }

                    Refresh3DBackground();

                    MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen(true);
                }
            );
        }

        /// <summary>
        /// Only equipment items are handled; the updated object replaces its copies in the data
        /// list and the views before the selection is redrawn.
        /// </summary>
        public void MailReceived(ItemUpdatedMessage message)
        {
            var efi = message.Item as EquipmentFullInfo;
            if (efi != null)
            {
                RefreshItemInfo(efi);
                RefreshSelectedItemInfo();
            }
        }

        /// <summary>
        /// Only equipment sales while in the depot matter, since the shop list does not hold owned
        /// items; the list rebuilds keeping the index as nearly as possible and the item now there
        /// is drawn.
        /// </summary>
        public void MailReceived(ItemSoldMessage message)
        {
            if (message.type == UpgradeType.EQUIPMENT && (_currentMode == Mode.Depot))
            {
                UpdateEquipmentUIList(true);
                if (equipmentsListView.SelectedItemIndex != -1)
                {
                    _selectedEquipment = _equipments[equipmentsListView.SelectedItemIndex];
                    FillEquipmentInfo(_selectedEquipment);
                }
            }
        }

        /// <summary>
        /// Matching is by Id; an item present in neither the list nor the views changes nothing.
        /// </summary>
        private void RefreshItemInfo(EquipmentFullInfo efi)
        {
            var index = _equipments.FindIndex(e => e.Id == efi.Id);
            if (index >= 0)
            {
                _equipments[index] = efi;
            }

            var view = equipmentsListView.Items.Find(e => e.Data.Id == efi.Id);
            if (view != null)
            {
                view.Data = efi;
            }
        }

        /// <summary>
        /// Owned items are reloaded from the player's equipment by Id so the drawn state is
        /// current; shop items are redrawn as they are.
        /// </summary>
        private void RefreshSelectedItemInfo()
        {
            if (!_selectedEquipment.IsNew)
            {
                _selectedEquipment = Player.equipment.GetEquipmentById(_selectedEquipment.Id);
                RefreshItemInfo(_selectedEquipment);
            }

            FillEquipmentInfo(_selectedEquipment);
        }

        protected virtual void AddEquipmentInfo(string iconPath, string paramValue)
        {
            var infoPanelEl = equipmentInfoPanel.AddElement("UI/InfoElements/RobotInfoElement");
            infoPanelEl.SetImage(iconPath);
            infoPanelEl.SetText(paramValue);
        }

        /// <summary>
        /// Button mode is chosen by precedence: unowned gives buy; upgradable with NextUpgradeRank
        /// gives promote; upgradable or upgrading gives upgrade; anything else gives setup only.
        /// </summary>
        protected virtual void FillEquipmentInfo(EquipmentFullInfo equipment)
        {
            if (_equipInfoUi != null)
            {
                _equipInfoUi.Set(equipment);
            }

            FillEquipmentInfoPanel(equipment);
            FillShardsInfoPanel(equipment);
            SetEquipButtonToUnequip(equipment.IsEquipped);

            if (equipment.IsNew)
            {
                SwitchButtonsMode(ButtonsMode.SingleBuy);
                if (buyButton != null)
                {
                    // The level lock is checked before the league lock. Example: MinPlayerLevel 10
                    // at player level 8 shows "NeedLvl" formatted with 10 and the league check is
                    // never reached.
                    if (equipment.MinPlayerLevel > Player.level)
                    {
                        buyButton.SetToLockedState(string.Format(Game.Localization.Localization.GetText("NeedLvl", true), equipment.MinPlayerLevel));
                    }
                    else if (equipment.LeagueScoreLimit > 0 && (MenuContext.LeagueManager.PlayerScore < equipment.LeagueScoreLimit ||
                                                                !MenuContext.LeagueManager.PlayerIsQualified))
                    {
                        buyButton.SetToLockedState(string.Format(Game.Localization.Localization.GetText(_lockedByLeagueScore, true), equipment.LeagueScoreLimit));
                    }
                    else
                    {
                        buyButton.SetToPriceState(Game.Localization.Localization.GetText("Buy", true), equipment.Cost);
                        if (_currentMode == Mode.Shop)
                        {
                            equipment.Cost.SendOptionalResourceMailMessage(equipment.TypeId);
                        }
                    }

                    // Setting a price or locked state may undo the UI lock, so it is applied again
                    // while the UI is locked.
                    if (_uiLocked)
                    {
                        buyButton.SetToSimpleLocked(false);
                    }
                }
            }
            else if (equipment.IsUpgradable && equipment.NextUpgradeRank)
            {
                SwitchButtonsMode(ButtonsMode.SetAndPromote);
                // An upgrade in progress shows a timer with its hard-currency skip cost and
                // remaining seconds instead of the promote label.
                if (MenuContext.UpgradeController.IsUpgrading(equipment))
                {
                    promoteButton.SetToTimerState(equipment.GetUpgradeSkipHCCost(), Price.CurrencyType.HARD,
                        equipment.UpgradeRestTimeSec);
                }
                else
                {
                    promoteButton.SetToSimpleState(Game.Localization.Localization.GetText(KeyPromote, true));
                }
            }
            else if (equipment.IsUpgradable || MenuContext.UpgradeController.IsUpgrading(equipment))
            {
                SwitchButtonsMode(ButtonsMode.SetAndUpgrade);
                if (upgradeButton != null)
                {
                    if (MenuContext.UpgradeController.IsUpgrading(equipment))
                    {
                        upgradeButton.SetToTimerState(equipment.GetUpgradeSkipHCCost(), Price.CurrencyType.HARD,
                            equipment.UpgradeRestTimeSec);
                    }
                    else if (equipment.IsUpgradable)
                    {
                        // The upgrade is gated by the level required for the next level, not the
                        // current one.
                        var nextLevel = equipment.CloneNextLevel();
                        if (nextLevel.MinPlayerLevel > Player.level)
                        {
                            upgradeButton.SetToLockedState(
                                string.Format(Game.Localization.Localization.GetText("NeedLvl", true), nextLevel.MinPlayerLevel));
                        }
                        else
                        {
                            upgradeButton.SetToSimpleState(Game.Localization.Localization.GetText("Upgrade", true));
                        }
                    }

                    if (_uiLocked)
                    {
                        upgradeButton.SetToSimpleLocked(false);
                    }
                }
            }
            else
            {
                SwitchButtonsMode(ButtonsMode.SingleSetup);
            }
        }

        /// <summary>
        /// Returns early when the same object is already drawn. Weapons show damage, reload time
        /// and range; other items show shield HP and, only when above zero, the regen rate. An
        /// effect other than Disabled adds an icon whose path is built from the enum name, with no
        /// text.
        /// </summary>
        private void FillEquipmentInfoPanel(EquipmentFullInfo selectedItem)
        {
            if (_alreadySelectedItem == selectedItem)
            {
                return;
            }

            _alreadySelectedItem = selectedItem;

            equipmentInfoPanel.Clear();
            if (selectedItem.displayType == EquipmentDisplayType.WEAPON)
            {
                AddEquipmentInfo("UI/Icons/Params/ch_Damage",
                    UIUtils.GetStringForBigValues(selectedItem.GetMaxDamage(), UIUtils.RoundRule.Ceiling));
                AddEquipmentInfo("UI/Icons/Params/ch_Recharge",
                    UIUtils.GetStringForBigValues(selectedItem.GetReloadTime(), UIUtils.RoundRule.Ceiling));
                AddEquipmentInfo("UI/Icons/Params/ch_Reload",
                    UIUtils.GetStringForBigValues(selectedItem.GetMaxRange(), UIUtils.RoundRule.Ceiling));
            }
            else
            {
                AddEquipmentInfo("UI/Icons/Params/ch_Shield",
                    UIUtils.GetStringForBigValues((long) selectedItem.ShieldHp, UIUtils.RoundRule.Ceiling, false));
                var regen = selectedItem.ShieldRegenRate;
                if (regen > 0)
                {
                    AddEquipmentInfo("UI/Icons/Params/ch_Recharge",
                        UIUtils.GetStringForBigValues(regen,
                            UIUtils.RoundRule.Ceiling));
                }
            }

            var effect = selectedItem.EffectKind;
            if (effect != BattleMechs.Client.Game.EffectKind.Disabled)
            {
                AddEquipmentInfo("UI/Icons/Params/ch_" + effect, string.Empty);
            }
        }

        /// <summary>
        /// The shards block is set up only for unowned items whose price includes shards; every
        /// other case disables it.
        /// </summary>
        private void FillShardsInfoPanel(EquipmentFullInfo equipment)
        {
            if (equipment.IsNew)
            {
                var price = equipment.Cost;
                if (price.HasShards())
                {
                    ShardsGarageBlockPanel.Setup(equipment.Cost, equipment.TypeId);
                    return;
                }
            }

            ShardsGarageBlockPanel.Disable();
        }

        public void OnRightArrowClicked()
        {
        }

        public void OnLeftArrowClicked()
        {
        }

        public void OnBackButtonClicked()
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen(true);
        }

        /// <summary>
        /// Delegates to the shared upgrade flow with "mech_switch" as the source tag; nothing
        /// happens when no item is selected.
        /// </summary>
        public void OnUpgradeButtonClicked()
        {
            if (_selectedEquipment == null)
            {
                return;
            }

            BaseUIScreenPartUtils.OnUpgradeButtonClicked(_selectedEquipment, "mech_switch");
        }

        /// <summary>
        /// The buy button is locked at once to stop repeat clicks, and the slot and mech are stored
        /// in the wallet's shared buy state. Of BuyItem's two callbacks, the first unlocks the
        /// button if it still exists and the second clears that shared state.
        /// </summary>
        public void OnBuyButtonClicked()
        {
            buyButton.SetToSimpleLocked(false);
            var mechId = MenuContext.CoreGameUI.GarageSelectedMech.Id;
            MenuContext.Wallet.SharedBuyState.SlotIndex = _selectedEquipmentSlot;
            MenuContext.Wallet.SharedBuyState.MechId = mechId;
            MenuContext.Equipments.BuyItem(mechId, _selectedEquipmentSlot, _selectedEquipment, "weapon_equip_screen",
                () =>
                {
                    if (buyButton != null)
                    {
                        buyButton.SetToSimpleLocked(true);
                    }
                }, () => { MenuContext.Wallet.SharedBuyState.Clear(); });
        }

        public void OnToggleEquipButtonClicked()
        {
            MenuContext.Equipments.ToggleItemInSlot(MenuContext.CoreGameUI.GarageSelectedMech.Id,
                _selectedEquipmentSlot,
                _selectedEquipment);
        }

        public void OnInfoButtonClicked()
        {
            UniversalPopup.CreateSimple(_selectedEquipment.Name, _selectedEquipment.Description, null, null);
        }

        /// <summary>
        /// The sale itself runs in the popup; the resulting ItemSoldMessage refreshes the depot
        /// list.
        /// </summary>
        public void OnSellButtonClicked()
        {
            if (_selectedEquipment.CanSell(true))
            {
                SalePopup.Create(UpgradeType.EQUIPMENT, _selectedEquipment.Id);
            }
        }

        public void RegisterDataUpdatedCallback(Action onDataUpdated)
        {
        }

        /// <summary>
        /// Returns null both before the list is built and for out-of-range indices, and otherwise
        /// wraps the item together with its index.
        /// </summary>
        public BaseListElementData GetData(int index)
        {
            if (_equipments == null)
            {
                return null;
            }

            if (!IsDataPresent(index))
            {
                return null;
            }

            return new WeaponEquipmentListElement.Data(_equipments[index], index);
        }

        /// <summary>
        /// Valid indices are 0 to Count-1; it assumes _equipments is not null, which GetData checks
        /// first.
        /// </summary>
        public bool IsDataPresent(int index)
        {
            return (index < _equipments.Count) && !(index < 0);
        }

        /// <summary>
        /// The whole list is loaded up front, so there is never more to page in.
        /// </summary>
        public bool TryToLoadMoreData(int sign, int start, Action finished)
        {
            return false;
        }
    }
}
