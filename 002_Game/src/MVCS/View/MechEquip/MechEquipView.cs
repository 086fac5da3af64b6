/*
 * Screen part that holds the mech panels, the upgrade button, the slot widgets and the 3D list.
 * Button clicks and widget selections are re-dispatched as plain or int Signals, which the
 * mediator listens to. Set* methods fill each panel from a MechFullInfo. HideControls and
 * ShowControls dim and block the controls while the list is dragged or snapping.
 */
using System.Collections.Generic;
using GameUI;
using JetBrains.Annotations;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using ResourceSystem.Utils;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using MVCS.Model;

namespace MVCS.View.MechEquip
{
public class MechEquipView : ScreenPartView
{
    [SerializeField]
    private MechListView3D _3DView;

    [SerializeField]
    private BaseInfoPanel _stats;

    [SerializeField]
    private BaseInfoPanel _resists;

    [SerializeField]
    private ItemNameAndLevelBlock _info;

    [SerializeField]
    private Button _backButton;

    [SerializeField]
    private Button _nextMechButton;

    [SerializeField]
    private Button _infoButton;

    [SerializeField]
    private Button _prevMechButton;

    [SerializeField]
    private ShopActionButtonController _upgradeButton;

    [SerializeField]
    private UpgradeRushWidget _upgradeRush;

    [SerializeField]
    private Sprite _promoteIcon;

    [SerializeField]
    private Button _changeMechButton;

    [SerializeField]
    private Button _mechViewButton;

    [SerializeField]
    private MechEquipmentsWidget _weaponsWidget;

    [SerializeField]
    private MechModulesWidget _modulesWidget;

    [SerializeField]
    private MechEquipSlotsWidget _slotsWidget;

    [SerializeField]
    private GameObject _controlsToHide;

    [SerializeField]
    private CanvasGroup _controlsToFade;

    /// <summary>
    /// The localized text is used as a format string, with the required player level inserted as
    /// {0}.
    /// </summary>
    private const string NeedLevelKey = "NeedLvl";
    private const string UpgradeKey = "Upgrade";
    private const string PromoteKey = "feature/promote/rankup";

    public readonly Signal OnBackClick = new Signal();
    public readonly Signal OnNextMechClick = new Signal();
    public readonly Signal OnInfoClick = new Signal();
    public readonly Signal OnPrevMechClick = new Signal();
    public readonly Signal OnUpgradeClick = new Signal();
    public readonly Signal OnChangeMechClick = new Signal();
    public readonly Signal OnMechViewClick = new Signal();
    public readonly Signal<int> OnMechTabClick = new Signal<int>();
    public readonly Signal<int> OnEquipmentSlotClick = new Signal<int>();
    public readonly Signal<int> OnModuleSlotClick = new Signal<int>();

    /// <summary>
    /// Exposed so the mediator can map the 3D list's signals directly.
    /// </summary>
    public MechListView3D List { get { return _3DView; } }

    protected override void OnRegister()
    {
        // Called before mapping this view's own listeners.
        base.OnRegister();

        _backButton.onClick.MapListener(OnBackClick.Dispatch).DisposeWith(this);
        _nextMechButton.onClick.MapListener(OnNextMechClick.Dispatch).DisposeWith(this);
        _infoButton.onClick.MapListener(OnInfoClick.Dispatch).DisposeWith(this);
        _prevMechButton.onClick.MapListener(OnPrevMechClick.Dispatch).DisposeWith(this);
        _upgradeButton.BaseButton.onClick.MapListener(OnUpgradeClick.Dispatch).DisposeWith(this);
        _changeMechButton.onClick.MapListener(OnChangeMechClick.Dispatch).DisposeWith(this);
        _mechViewButton.onClick.MapListener(OnMechViewClick.Dispatch).DisposeWith(this);

        // Forwards the tab's MechIndex, which counts only filled slots. The mediator passes it to
        // List.SelectMechByIndex.
        _slotsWidget.OnSelect.MapListener(x => OnMechTabClick.Dispatch(x.MechIndex)).DisposeWith(this);
        // Equipment and module selections pass the slot index of the clicked button.
        _weaponsWidget.OnSelect.MapListener(x => OnEquipmentSlotClick.Dispatch(x.SlotIndex)).DisposeWith(this);
        _modulesWidget.OnSelect.MapListener(x => OnModuleSlotClick.Dispatch(x.SlotIndex)).DisposeWith(this);
    }

    public void SetUpgradeButton(MechFullInfo mech)
    {
        // Does nothing if no upgrade button is assigned.
        if (_upgradeButton != null)
        {
            // Shows the button and hides the rush widget first, so nothing left over from a
            // previous mech stays visible. Only the timer branch and the plain upgrade branch set
            // up the rush widget again.
            _upgradeButton.gameObject.SetActive(true);
            _upgradeRush.TrySetActive(false);

            // The branches are checked in priority order. An upgrade in progress comes first, then
            // a rank promotion, then a normal level upgrade. If none applies, the button is
            // hidden.
            if (Game.Core.MenuContext.UpgradeController.IsUpgrading(mech))
            {
                // The timer state shows the hard-currency cost to skip the upgrade and the
                // remaining seconds.
                _upgradeButton.SetToTimerState(
                    mech.GetUpgradeSkipHCCost(),
                    Price.CurrencyType.HARD,
                    mech.UpgradeRestTimeSec);
                _upgradeRush.Setup(mech);
            }
            else if (mech.IsUpgradable && mech.NextUpgradeRank)
            {
                _upgradeButton.SetToSimpleState(Game.Localization.Localization.GetText(PromoteKey));
                _upgradeButton.SetBaseIcon(_promoteIcon);
            }
            else if (mech.IsUpgradable)
            {
                // Reads the next level's MinPlayerLevel. For example, with a required level of 12
                // and a player at level 10, the button locks and the message shows 12. With a
                // player at level 12, the normal upgrade state is shown.
                var nextLevelItem = mech.CloneNextLevel();
                if (nextLevelItem.MinPlayerLevel > Player.level)
                {
                    _upgradeButton
                        .SetToLockedState(string.Format(Game.Localization.Localization.GetText(NeedLevelKey), nextLevelItem.MinPlayerLevel));
                }
                else
                {
                    _upgradeRush.Setup(mech);
                    _upgradeButton.SetToSimpleState(Game.Localization.Localization.GetText(UpgradeKey));
                }
            }
            else
            {
                _upgradeButton.gameObject.SetActive(false);
            }
        }
    }

    public void SetInfo(MechFullInfo mech)
    {
        _info.Set(mech);
    }

    public void SetStats(MechFullInfo mech)
    {
        _stats.Clear();
        _stats.Add("Health", UIUtils.GetStringForBigValues(mech.HealthPoints));
        // The speed value gets a localized "m/s" suffix.
        _stats.Add("Speed", UIUtils.GetStringForBigValues(mech.Speed) + " " + Game.Localization.Localization.Localize("m/s"));

        // The ability row is added only when the mech has an ability name.
        string ability = mech.GetAbilityName();
        if (!string.IsNullOrEmpty(ability))
            _stats.Add(mech.GetAbilityIcon(), Game.Localization.Localization.Localize(ability));
    }

    public void SetResists(MechFullInfo mech)
    {
        // Clears the resists panel without adding anything, so it stays empty.
        _resists.Clear();
    }

    public void SetEquipment(MechFullInfo mech)
    {
        // Depot mode makes the widget show the equipment actually installed.
        _weaponsWidget.SetMech(mech, MechShopMode.Depot);
    }

    public void SetModules(MechFullInfo mech)
    {
        _modulesWidget.SetMech(mech, MechShopMode.Depot);
    }

    public void SelectTab(int index)
    {
        _slotsWidget.SetSelectedByIndex(index);
    }

    public void SetupMechTabController(List<MechFullInfo> mechs)
    {
        _slotsWidget.SetupMechs(mechs);
    }

    public void LockModules()
    {
        _modulesWidget.Lock();
    }

    /// <summary>
    /// Hides one group and makes the other half-transparent and non-interactive. ShowControls
    /// restores full opacity and interaction.
    /// </summary>
    public void HideControls()
    {
        _controlsToHide.TrySetActive(false);
        _controlsToFade.alpha = 0.5f;
        _controlsToFade.interactable = false;
    }

    public void ShowControls()
    {
        _controlsToHide.TrySetActive(true);
        _controlsToFade.alpha = 1f;
        _controlsToFade.interactable = true;
    }
}
}
