/*
 * Drives the mech selection part of a screen that toggles between a shop list and a depot list
 * built from the player's garage. Showing the part restores the saved mode and selection (or opens
 * the depot when preset-free mechs exist), refreshes the depot tab, then applies an optional
 * payload. Each mode switch rebuilds the mech and 3D lists, picks a selection and stores the mode
 * and index in a static field, which survives until Back or a mech switch clears it. FillMechInfo
 * picks a button group from the selected mech's flags and sets the buy, upgrade, promote and skin
 * buttons. Dragging or 3D snapping locks the controls until the next fill unlocks them, and
 * item-updated or item-sold mail triggers a refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using BattleMechs.Client.Message;
using Game.Core;
using Game.Core.Signals;
using Game.Core.Services.GaragePresets;
using Game.DataModel;
using Game.Localization;
using Game.Logs;
using Game.Mail;
using Game.Repository;
using Game.Resource;
using Game.Skin;
using Game.Social;

using MVCS.View;

using Solvovel.App.Utils.Extensions;


using Scripts.Utils;

using Utils;

namespace GameUI
{
    public class MechsSwitchUIScreenPart : MechInfoListUIScreenPart,
        IMailSubscriber<ItemUpdatedMessage>,
        IMailSubscriber<ItemSoldMessage>
    {
        /// <summary>
        /// Values double as tab indices (Depot = 0, Shop = 1): OnTabSwitch casts the tab index
        /// straight to Mode, and elsewhere tabs 0 and 1 are selected by hand, so reordering these
        /// breaks the tab-to-mode mapping.
        /// </summary>
        public enum Mode
        {
            Depot,
            Shop
        }

        /// <summary>
        /// Chosen by FillMechInfo from the selected mech; None turns off every button group and the
        /// sale button.
        /// </summary>
        public enum ButtonsMode
        {
            None,
            SetAndUpgrade,
            SingleSetup,
            SingleBuy,
            SetAndPromote
        }

        public enum MechWeightType
        {
            NA, Light, Medium, Heavy
        }

        /// <summary>
        /// Kept in the static _savedState, so a selection outlives this instance until
        /// ClearSavedState runs.
        /// </summary>
        private class MechSwitchSavedData
        {
            public int SelectedMechIndex;
            public Mode Mode;
        }

        public BaseTabController shopDepotTab;
        [Header("Set & Upgrade Mech Group")]
        public GameObject setAndUpgradeButtonsGroup;
        public ShopActionButtonController setAndUpgradeMechButton;

        [Header("Set Mech Group")]
        public GameObject setButtonsGroup;
        public ShopActionButtonController setMechButton;

        [Header("Other")]
        public GameObject buyButtonsGroup;
        public GameObject upgradeButtonsGroup;
        public GameObject promoteButtonsGroup;
        public Button infoButton;
        public Button saleButton;
        public Button viewButton;

        public Button skinButton;
        public Text skinCounterText;
        private static string KeyPromote = "feature/promote/rankup";

        [SerializeField]
        private UpgradeRushWidget _upgradeRushWidget;

        public ShardsGarageBlockPanel ShardsGarageBlockPanel;
        public ShopActionButtonController[] toggleEquipmentButtons;

        public ShopActionButtonController buyMechButton;

        public ShopActionButtonController upgradeButton;

        public ShopActionButtonController promoteButton;

        public Image mechWeightImage;
        public Text mechWeightText;
        public Sprite lightMechSprite;
        public Sprite mediumMechSprite;
        public Sprite heavyMechSprite;

        private Mode _currentMode = Mode.Shop;
        private ButtonsMode _currentButtonsMode = ButtonsMode.SetAndUpgrade;
        private Dictionary<string, string> _payload;
        /// <summary>
        /// Static and shared by all instances. SaveState writes it after every SwitchMode, and it
        /// is cleared on Back and on a mech switch; MailReceived for sold items reads its index.
        /// </summary>
        private static MechSwitchSavedData _savedState;
        /// <summary>
        /// Non-null while the tab-switch fade runs; OnTabSwitch ignores tab changes until the
        /// fade-in callback sets it back to null.
        /// </summary>
        private Coroutine _switchCoroutine;
        private const string _lockedByLeagueScore = "league/lock_shop";

        /// <summary>
        /// Raised with the mech's TypeId each time the buy button reaches its price state, in
        /// either mode.
        /// </summary>
        public event Action<string> OnMechInShopChanged;

        /// <summary>
        /// Read only by ParsePayload at the end of OnShowActions, so it must be set before the part
        /// is shown; the keys read are "Mode", "Currency" and "Selected".
        /// </summary>
        public void SetPayload(Dictionary<string, string> payload)
        {
            _payload = payload;
        }

        protected override void OnShowActions()
        {
            base.OnShowActions();
            // The saved mode is restored first so that a payload "Mode" parsed afterwards
            // overrides it; the depot tab is refreshed in between so its selection matches the
            // restored mode.
            ActivateSavedMode();
            _updateDepotButtonTab();
            ParsePayload();
        }

        private void _updateDepotButtonTab()
        {
            // The depot tab is the tab button at the Mode.Depot index; it is made interactable only
            // while at least one robot is outside every preset.
            var buttonDepot = shopDepotTab.tabButtons[(int) Mode.Depot];
            List<MechFullInfo> presetFreeMechs = MenuContext.GaragePresetsService.GetPresetFreeMechs();
            buttonDepot.SetButtonInteractable(presetFreeMechs.Count > 0);
            // Re-selects the tab that matches _currentMode, which ActivateSavedMode has just set.
            shopDepotTab.SelectTab((int) _currentMode);
        }

        protected override void OnDoubleClick(int slot)
        {
            base.OnDoubleClick(slot);
            // Acts only when the double-clicked slot is already selected: in shop mode it opens
            // the info popup if the info button is usable, and in depot mode it equips the mech
            // into the slot being changed.
            if (_selectedMechIndex == slot)
            {
                if (_currentMode == Mode.Shop)
                {
                    if (infoButton != null && infoButton.interactable)
                    {
                        OnInfoButtonClicked();
                    }
                }
                else
                {
                    SetSelectedMech();
                }
            }
        }

        protected override void OnStartDragging()
        {
            base.OnStartDragging();
            LockControls();
        }

        /// <summary>
        /// Passing false to SetToSimpleLocked locks a button and UnlockControls passes true; the
        /// controls stay locked until FillMechInfo calls UnlockControls. The info button is also
        /// dimmed to 30% alpha.
        /// </summary>
        private void LockControls()
        {
            if (buyMechButton != null)
            {
                buyMechButton.SetToSimpleLocked(false);
            }
            if (infoButton != null)
            {
                infoButton.interactable = false;
                infoButton.image.color = new Color(1, 1, 1, 0.3f);
            }
            saleButton.interactable = false;
            if (upgradeButton != null)
            {
                upgradeButton.SetToSimpleLocked(false);
            }
            for (int i=0; i<toggleEquipmentButtons.Length; i++)
                if (toggleEquipmentButtons[i] != null)
                {
                    toggleEquipmentButtons[i].SetToSimpleLocked(false);
                }
        }

        protected override void On3DListStartSnapping(Garage3DMechList list3D)
        {
            LockControls();
        }

        protected override void UpdateMechInfo()
        {
            if (_selectedMech == null)
            {
                FillMechInfo(null);
                return;
            }
            // In shop mode the selected entry is shown as it is; only depot selections are checked
            // again against garage data.
            if (_currentMode != Mode.Shop)
            {
                //check selected mech to exist in playerdata, after updared by server
                _selectedMech = Player.garage.GetMechInfoById(_selectedMech.Id);
                if (_selectedMech == null)
                {
                    //selected mech was ktain - so, move 3d list to first
                    if (_mechs.Count > 0)
                    {
                        _selectedMech = _mechs[0];
                    }
                    else
                    {
                        //if depot is empty, then back to shop mode
                        SwitchMode(Mode.Shop, true);

                        // Tab index 1 is Mode.Shop.
                        shopDepotTab.MakeTabSelected(1);
                        return;
                    }
                }
                if (_mechsList3D != null)
                {
                    // Snaps the 3D list to the re-fetched or fallback mech so the 3D view matches
                    // the info filled below.
                    _mechsList3D.SelectMechAndSnap(_selectedMech.Id);
                }
            }
            FillMechInfo(_selectedMech);
        }

        protected override void UpdateMechsList()
        {
            switch (_currentMode)
            {
                case Mode.Shop:
                    _mechs = ShopMechsService.GetShopMechs();
                    break;
                case Mode.Depot:
                    // Depot mode starts from every mech in the garage and then drops the ones that
                    // cannot go into the slot being changed.
                    _mechs = Player.garage.GetMechsFullInfos();
                    FilterMechsForDepot();
                    break;
            }

            UpdateTabs();
        }

        /// <summary>
        /// Removes the mech that the presets service reports for ChangingGarageSlot, then every
        /// mech whose preset index equals the active preset. Example: a mech already sitting in the
        /// active preset is dropped even when it is not the slot's mech.
        /// </summary>
        private void FilterMechsForDepot()
        {
            var changingGarageSlot = MenuContext.CoreGameUI.ChangingGarageSlot;
            var target = MenuContext.GaragePresetsService.GetPresetMechBySlot(changingGarageSlot);
            if (target != null)
            {
                _mechs.RemoveAll(x => x.Id == target.id);
            }
            _mechs.RemoveAll(x => Player.garage.GetPresetIndex(x.Id) == MenuContext.GaragePresetsService.ActivePreset);
        }

        private void UpdateTabs()
        {
            // Tab 0 is the depot tab; it is enabled only when CanGoToDepot allows it.
            if (CanGoToDepot())
            {
                shopDepotTab.EnableTab(0);
            }
            else
            {
                shopDepotTab.DisableTab(0);
            }
        }

        private void SwitchMode(Mode newMode)
        {
            SwitchMode(newMode, false);
        }

        /// <summary>
        /// force bypasses the same-mode check, which callers need when the list must be rebuilt in
        /// the current mode.
        /// </summary>
        private void SwitchMode(Mode newMode, bool force)
        {
            if (!force && _currentMode == newMode) { return; }

            _currentMode = newMode;

            if (_currentMode == Mode.Depot)
            {
                MailMessenger.AddMessageToInbox(new OptionalResourceMailMessage(new[] { CurrencyType.HARD, CurrencyType.SOFT }));
            }

            // The selection is cleared before the 3D list is rebuilt so that nothing refers to a
            // mech from the previous mode.
            _selectedMech = null;
            Update3DMechsList();
            if (newMode == Mode.Depot)
            {
                // Depot mode prefers the first mech in no preset (preset index below 0). Example:
                // [A in preset 0, B free] selects index 1; with no free mech it falls back to
                // index 0.
                MechFullInfo firstFreeMech = _mechs.Find(x => Player.garage.GetPresetIndex(x.Id) < 0);
                if (firstFreeMech != null)
                {
                    _selectedMechIndex = _mechs.IndexOf(firstFreeMech);
                    SelectMech(_selectedMechIndex);
                } else
                {
                    SelectMech(0);
                }
            } else
            {
                SelectMech(0);
            }
            MakeSelectedMechVisible(true);
            // Saving after every switch keeps the static state in line with the mode now on
            // screen.
            SaveState();
        }

        private void SwitchButtonsMode(ButtonsMode newMode, bool force)
        {
            if (!force && _currentButtonsMode == newMode) { return; }

            // SetAndUpgrade and SetAndPromote share the set group and differ only in whether the
            // upgrade or the promote group is shown.
            setAndUpgradeButtonsGroup.SetActive(newMode == ButtonsMode.SetAndUpgrade
                || newMode == ButtonsMode.SetAndPromote);

            setButtonsGroup.SetActive(newMode == ButtonsMode.SingleSetup);

            if (_selectedMech != null)
            {
                setAndUpgradeMechButton.SetPreset(Player.garage.GetPresetIndex(_selectedMech.Id));
                setMechButton.SetPreset(Player.garage.GetPresetIndex(_selectedMech.Id));
            }

            buyButtonsGroup.SetActive(newMode == ButtonsMode.SingleBuy);
            upgradeButtonsGroup.SetActive(newMode == ButtonsMode.SetAndUpgrade);
            promoteButtonsGroup.SetActive(newMode == ButtonsMode.SetAndPromote);

            // Sale is offered for owned-mech modes, only when the server enables item sales and
            // the mech is in no preset. Example: SetAndPromote with sales on and preset index -1
            // shows the button; preset index 0 hides it.
            bool sellSupported = (newMode == ButtonsMode.SetAndUpgrade
                                  || newMode == ButtonsMode.SetAndPromote
                                  || newMode == ButtonsMode.SingleSetup)
                                 && Player.serverCustomParamsData.itemsSaleEnabled;
            bool freePlace = _selectedMech != null && Player.garage.GetPresetIndex(_selectedMech.Id) < 0;
            saleButton.gameObject.SetActive(sellSupported && freePlace);
            _upgradeRushWidget.Setup(_selectedMech);
        }

        protected override void SubscribeToComponets()
        {
            base.SubscribeToComponets();
            if (shopDepotTab != null)
            {
                shopDepotTab.onTabChanged += OnTabSwitch;
            }
            MenuContext.Mechs.onMechSwitched += OnMechSwitched;
            MailMessenger.Subscribe<ItemUpdatedMessage>(this);
            MailMessenger.Subscribe<ItemSoldMessage>(this);
        }

        /// <summary>
        /// Each subscription made above is undone here. The wallet's shared buy state that
        /// BuySelectedMech fills is also cleared.
        /// </summary>
        protected override void UnsubscribeFromComponets()
        {
            base.UnsubscribeFromComponets();
            if (shopDepotTab != null)
            {
                shopDepotTab.onTabChanged -= OnTabSwitch;
            }
            if (MenuContext.Mechs != null)
            {
                MenuContext.Mechs.onMechSwitched -= OnMechSwitched;
            }
            MailMessenger.Unsubscribe<ItemUpdatedMessage>(this);
            MailMessenger.Unsubscribe<ItemSoldMessage>(this);
            MenuContext.Wallet.May(x => x.SharedBuyState.Clear());
        }

        public void OnBackClick()
        {
            // Clearing the state makes the next opening choose its mode through
            // ShouldOpenDepotOnStartup again.
            ClearSavedState();
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen();
        }

        public void OnInfoButtonClicked()
        {
            UniversalPopup.CreateSimple(_selectedMech.Name, _selectedMech.Description, null, null);
        }

        public void OnSellButtonClicked()
        {
            if (_selectedMech.CanSell())
            {
                MenuContext.ShowSalePopupSignal.Dispatch(SaleController.FindSellable(UpgradeType.MECH, _selectedMech.Id));
            }
        }

        public void OnMechViewClick()
        {
            UIScreen.Show(ScreensManager.Screens.MechView);
        }

        public void OnMechAssignClick()
        {
            SetSelectedMech();
        }

        public void OnMechBuyClick()
        {
            BuySelectedMech();
        }

        public void OnMechUpgradeClick()
        {
            UpgradeOrSkipSelectedMech();
        }

        public void OnMechInfoClick()
        {
        }

        private void ParsePayload()
        {
            string modeString;
            if (_payload != null && _payload.TryGetValue("Mode", out modeString))
            {
                // Enum.Parse is case-sensitive and throws ArgumentException when the string names
                // no Mode member.
                Mode mode = (Mode) Enum.Parse(typeof(Mode), modeString);
                SwitchMode(mode, true);

                // берем валюту и выбираем средний из меха установленной валюты
                string currency = null;
                if (_payload.TryGetValue("Currency", out currency))
                {
                    int sumNum = 0;
                    int sumCount = 0;
                    // Averages the list indices of mechs that have a positive price in the given
                    // currency, using integer division. Example: matches at indices 1, 3 and 6
                    // give 10 / 3 = 3. When nothing matches, the selection is not changed.
                    for (int i = 0; i < _mechs.Count; i++)
                    {
                        long paymentValue;
                        if (_mechs[i].Cost.Money.TryGetValue(Price.CurrencyTypeByString(currency), out paymentValue) && paymentValue > 0)
                        {
                            sumNum += i;
                            sumCount++;
                        }
                    }
                    if (sumCount > 0)
                    {
                        SwitchMech(sumNum / sumCount, true);
                    }
                }
                string selectedMech;
                if (_payload.TryGetValue("Selected", out selectedMech))
                {
                    // The "Selected" value is matched against TypeId, not Id, and the index found
                    // is applied to both the 3D list and the info panel.
                    int selectedId = _mechs.FindIndex(m => m != null && m.TypeId == selectedMech);
                    _mechsList3D.SelectIndex(selectedId);
                    SelectMech(selectedId);
                }
            }
        }

        private IEnumerator Switch(int tabIdx)
        {
            // Touch input stays off through the freeze and both fades. The mode itself changes
            // while the screen is faded out, so the list rebuild is never visible.
            touchInput.gameObject.SetActive(false);
            yield return StartCoroutine(MenuContext.CoreGameUI.UIRoot.FadeInOutController.FreezeScreen());
            MenuContext.CoreGameUI.UIRoot.FadeInOutController.StartFadeOut(
                delegate
                {
                    SwitchMode((Mode) tabIdx);
                    MenuContext.CoreGameUI.UIRoot.FadeInOutController.StartFadeIn(
                        () =>
                        {
                            touchInput.gameObject.SetActive(true);
                            _switchCoroutine = null;
                        });
                });
        }

        private void OnTabSwitch(int tabIdx)
        {
            // Tab changes are ignored while a switch is running or when the tab already matches
            // the current mode.
            if (_switchCoroutine != null || tabIdx == (int)_currentMode) return;

            _switchCoroutine = StartCoroutine(Switch(tabIdx));
        }

        protected override void FillMechInfo(MechFullInfo mech)
        {
            base.FillMechInfo(mech);
            // Controls are unlocked first because a drag or a snap left them locked. The shards
            // panel is hidden and is set up again only for a purchasable mech in shop mode.
            UnlockControls();
            ShardsGarageBlockPanel.Disable();
            if (mech == null)
            {
                SwitchButtonsMode(ButtonsMode.None, true);
                return;
            }

            // Order of precedence: a new mech gets SingleBuy, a mech that cannot be upgraded gets
            // SingleSetup, one with NextUpgradeRank gets SetAndPromote, and any other gets
            // SetAndUpgrade.
            ButtonsMode buttonsMode = ButtonsMode.SetAndUpgrade;
            if (_selectedMech.IsNew)
            {
                buttonsMode = ButtonsMode.SingleBuy;
            }
            else if (!_selectedMech.IsUpgradable)
            {
                buttonsMode = ButtonsMode.SingleSetup;
            }
            else if (_selectedMech.NextUpgradeRank)
            {
                buttonsMode = ButtonsMode.SetAndPromote;
            }
            // Passing NA hides the weight image.
            ShowMechWeight(MechWeightType.NA);

            SwitchButtonsMode(buttonsMode, true);

            if (buttonsMode == ButtonsMode.SetAndUpgrade && upgradeButton != null && upgradeButton.gameObject.activeInHierarchy)
            {
                // The upgrade lock is checked against the next level's requirement. Example: the
                // next level needs 12 and the player is level 10, so the button shows the
                // "NeedLvl" text formatted with 12.
                var nextLvlMech = mech.CloneNextLevel() as MechFullInfo;
                if (nextLvlMech.MinPlayerLevel > Player.level)
                {
                    upgradeButton.SetToLockedState(String.Format(Localization.GetText("NeedLvl"), nextLvlMech.MinPlayerLevel));
                }
                else if (_selectedMech.IsUpgrading)
                {
                    // During an upgrade the button shows a timer with the hard-currency cost of
                    // skipping it.
                    upgradeButton.SetToTimerState(mech.GetUpgradeSkipHCCost(), CurrencyType.HARD, mech.UpgradeRestTimeSec);
                }
                else if (_selectedMech.IsUpgradable)
                {
                    upgradeButton.SetToSimpleState(Localization.GetText("Upgrade"));
                }
            }

            if (buttonsMode == ButtonsMode.SetAndPromote && promoteButton != null && promoteButton.gameObject.activeInHierarchy)
            {
                if (_selectedMech.IsUpgrading)
                {
                    promoteButton.SetToTimerState(mech.GetUpgradeSkipHCCost(), CurrencyType.HARD, mech.UpgradeRestTimeSec);
                }
                else
                {
                    promoteButton.SetToSimpleState(Localization.GetText(KeyPromote));
                }
            }

            if (buyMechButton != null)
            {
                // The buy button is checked for the level lock first and the league lock second;
                // both locked states send the default optional resources.
                if (_selectedMech.MinPlayerLevel > Player.level)
                {
                    buyMechButton.SetToLockedState(String.Format(Localization.GetText("NeedLvl"), _selectedMech.MinPlayerLevel));
                    OptionalResourceMessagesUtils.SendDefaultOptionalResources();
                } 
                else if (_selectedMech.LeagueScoreLimit > 0 
                    && (MenuContext.LeagueManager.PlayerScore < _selectedMech.LeagueScoreLimit || !MenuContext.LeagueManager.PlayerIsQualified))
                {
                    buyMechButton.SetToLockedState(String.Format(Localization.GetText("league/lock_shop"), _selectedMech.LeagueScoreLimit));
                    OptionalResourceMessagesUtils.SendDefaultOptionalResources();
                }
                else
                {
                    buyMechButton.SetToPriceState(Localization.GetText("Buy"), _selectedMech.Cost);
                    if (_currentMode == Mode.Shop)
                    {
                        ShardsGarageBlockPanel.Setup(_selectedMech.Cost, _selectedMech.TypeId);
                        _selectedMech.Cost.SendOptionalResourceMailMessage(_selectedMech.TypeId);
                    }
                    OnMechInShopChanged.SafeInvoke(_selectedMech.TypeId);
                }
            }
            
            SetupSkinButton(mech);
        }

        /// <summary>
        /// Buy and upgrade buttons are not touched here; FillMechInfo sets the buy button, and in
        /// SetAndUpgrade mode the upgrade button, afterwards.
        /// </summary>
        private void UnlockControls()
        {
            for (int i=0; i<toggleEquipmentButtons.Length; i++)
                if (toggleEquipmentButtons[i] != null)
                {
                    toggleEquipmentButtons[i].SetToSimpleLocked(true);
                }
            if (infoButton != null)
            {
                infoButton.interactable = true;
                infoButton.image.color = new Color(1, 1, 1, 1);
            }
            saleButton.interactable = true;
        }

        private void ShowMechWeight(MechWeightType weightType)
        {
            // The image is activated first so that every case except NA leaves it visible.
            mechWeightImage.gameObject.SetActive(true);
            switch (weightType)
            {
                case MechWeightType.NA:
                    mechWeightImage.gameObject.SetActive(false);
                    break;
                case MechWeightType.Light:
                    mechWeightImage.sprite = lightMechSprite;
                    mechWeightText.text = Localization.GetText("light");
                    break;
                case MechWeightType.Medium:
                    mechWeightImage.sprite = mediumMechSprite;
                    mechWeightText.text = Localization.GetText("medium");
                    break;
                case MechWeightType.Heavy:
                    mechWeightImage.sprite = heavyMechSprite;
                    mechWeightText.text = Localization.GetText("heavy");
                    break;
                default:
                    break;
            }
        }

        protected override void SaveState()
        {
            base.SaveState();
            _savedState = new MechSwitchSavedData
            {
                SelectedMechIndex = _selectedMechIndex,
                Mode = _currentMode
            };
        }

        protected override void ClearSavedState()
        {
            base.ClearSavedState();
            _savedState = null;
        }

        /// <summary>
        /// Without saved state, the depot opens on tab 0 when preset-free mechs exist; otherwise
        /// the shop opens on tab 1.
        /// </summary>
        protected override void ActivateSavedMode()
        {
            if (_savedState != null)
            {
                MechSwitchSavedData state = _savedState;
                SwitchMode(state.Mode, true);
                SelectMech(state.SelectedMechIndex);
                MakeSelectedMechVisible(true);
            }
            else
            {
                if (ShouldOpenDepotOnStartup())
                {
                    SwitchMode(Mode.Depot, true);
                    shopDepotTab.MakeTabSelected(0);
                }
                else
                {
                    SwitchMode(Mode.Shop, true);
                    shopDepotTab.MakeTabSelected(1);
                }
            }
        }

        private bool CanGoToDepot()
        {
            if (Player.PresetsServerData.Available)
            {
                // With presets available, the depot is also reachable when mechs sit in other
                // presets. ShouldOpenDepotOnStartup ignores those, so with 0 free mechs and 2 in
                // other presets the tab is enabled but the screen opens in Shop.
                return Player.garage.PresetFreeMechsCount > 0 || MenuContext.GaragePresetsService.HasMechsInOtherPresets();
            }

            return Player.garage.FreeAllMechsCount > 0;
        }

        private bool ShouldOpenDepotOnStartup()
        {
            if (Player.PresetsServerData.Available)
            {
                return Player.garage.PresetFreeMechsCount > 0;
            }

            return Player.garage.FreeAllMechsCount > 0;
        }

        private void OnMechSwitched(MechFullInfo mech)
        {
            // The mech passed in is not used; _selectedMech is recorded for the garage screen
            // before it is shown.
            MenuContext.CoreGameUI.GarageSelectedMech = _selectedMech;
            ClearSavedState();
            UIScreen.Show(ScreensManager.Screens.Garage);
        }

        private void BuySelectedMech()
        {
            // Buying needs a slot being changed (index 0 or more), a selected mech and a mech not
            // yet owned.
            if (MenuContext.CoreGameUI.ChangingGarageSlot < 0)
            {
                return;
            }
            if (_selectedMech == null)
            {
                return;
            }
            
            if (!_selectedMech.IsNew)
            {
                return;
            }

            // The button stays locked during the request. The first callback unlocks it again
            // (null-checked because the screen may be gone), and the second clears the shared buy
            // state that holds the slot.
            buyMechButton.SetToSimpleLocked(false);
            int slot = MenuContext.CoreGameUI.ChangingGarageSlot;
            MenuContext.Wallet.SharedBuyState.SlotIndex = slot;
            MenuContext.Mechs.BuyMech(_selectedMech, slot, MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType.ToString(), () =>
            {
                if (buyMechButton != null)
                {
                    buyMechButton.SetToSimpleLocked(true);
                }
            }, () => { MenuContext.Wallet.SharedBuyState.Clear(); }
            );
        }

        private void SetSelectedMech()
        {
            if (MenuContext.CoreGameUI.ChangingGarageSlot < 0)
            {
                return;
            }
            if (_selectedMech == null)
            {
                return;
            }
            // GarageSelectedMech is set before EquipMech so the garage shows this mech when the
            // switch completes.
            MenuContext.CoreGameUI.GarageSelectedMech = _selectedMech;
            MenuContext.Mechs.EquipMech(_selectedMech, MenuContext.CoreGameUI.ChangingGarageSlot);
        }

        private void UpgradeOrSkipSelectedMech()
        {
            if (_selectedMech == null)
            {
                return;
            }
            BaseUIScreenPartUtils.OnUpgradeButtonClicked(_selectedMech, "mech_switch");
        }

        private void SetupSkinButton(MechFullInfo mech)
        {
            // In shop mode, or with skins disabled, the plain view button takes the place of the
            // skin button.
            if (_currentMode == Mode.Shop || !Player.skinsEnabled)
            {
                skinButton.gameObject.SetActive(false);
                viewButton.gameObject.SetActive(true);
                return;
            }
            bool haveSkins = false;
            List<SkinTypeMessage> skins = SkinAdapter.GetSkins(mech.TypeId);
            foreach (SkinTypeMessage skin in skins)
            {
                if (skin.inShop && ResourceProvider<ISkin>.instance.GetIndex(AbstractFullInfo.FullSkinId(_selectedMech.TypeId, skin.id)) != -1)
                {
                    haveSkins = true;
                    break;
                }
            }

            // Skins count as available when any in-shop skin has a loaded resource (index other
            // than -1) or the mech has acquired more than one skin.
            haveSkins = haveSkins || (mech.AcquiredSkins != null && mech.AcquiredSkins.Count > 1);

            skinButton.gameObject.SetActive(haveSkins);
            viewButton.gameObject.SetActive(!haveSkins);
            if (haveSkins)
            {
                int skinCounter = 0;
                bool isAcquiredSkinsEmpty = mech.AcquiredSkins == null;   
                foreach (SkinTypeMessage skin in skins)
                {
                    // Only skins that are in the shop, currently worn or acquired are counted, and
                    // only when their resource is loaded. The label shows the count minus one.
                    // Example: three such skins show "2".
                    if (!skin.inShop && !mech.SkinId.Equals(AbstractFullInfo.FullSkinId(mech.TypeId, skin.id)))
                    {
                        if (isAcquiredSkinsEmpty || mech.AcquiredSkins.Find(s => s.Equals(skin.id)) == null)
                        {
                            continue;
                        }
                    }
                    int index = ResourceProvider<ISkin>.instance.GetIndex(AbstractFullInfo.FullSkinId(mech.TypeId, skin.id));
                    if (index != -1)
                    {
                        skinCounter++; 
                    }
                }
                skinCounterText.text = (skinCounter - 1).ToString();
            }
        }
       
        public void MailReceived(ItemUpdatedMessage message)
        {
            // Updates to items other than mechs are ignored.
            if (message.Item == null || !(message.Item is MechFullInfo)) { return; }
            RefreshMechsInfo();
        }

        public void MailReceived(ItemSoldMessage message)
        {
            if (message.type == UpgradeType.MECH)
            {
                RefreshMechsInfo();
                // After the refresh the saved index is clamped to the last entry. Example: saved
                // index 4 with 3 mechs left selects index 2.
                int sledIdx = Mathf.Min(_savedState.SelectedMechIndex, _mechs.Count - 1);
                _mechsList3D.SelectMechAndSnap(_mechs[sledIdx].Id);
            }
        }
    }
}
