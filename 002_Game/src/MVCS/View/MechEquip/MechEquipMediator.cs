/*
 * Connects MechEquipView and its MechListView3D to the rest of the game. It turns their signals
 * into screen changes, popup, equipment and module signals, and panel refreshes. The list reports
 * selections through OnMechWasSelected, which stores the mech and its list index. It reports data
 * through OnMechInfoFilled, which fills every panel. Later slot clicks dispatch using the stored
 * mech. Every listener mapping and the mail subscription are disposed together with the view, so
 * OnRemove has nothing to undo. ItemUpdatedMessage mail about a mech rebuilds its cached 3D model
 * and refreshes the list and panels.
 */
using Game.Core;
using Game.Mail;
using GameUI;
using MVCS.Controller;
using MVCS.Services;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using strange.extensions.signal.impl;
using Zenject;

namespace MVCS.View.MechEquip
{
public class MechEquipMediator : IMediator, IMailSubscriber<ItemUpdatedMessage>
{
    [Inject]
    private MechEquipView _view;

    [Inject]
    private IScreenManager _screenManager;

    [Inject]
    private IModulesService _modulesService;

    [Inject]
    private ShowFullInfoPopupSignal _fullInfoPopupSignal;

    [Inject]
    private ChangeEquipmentSignal _changeEquipmentSignal;

    [Inject]
    private ChangeModuleSignal _changeModuleSignal;

    /// <summary>
    /// Set by both MechInfoFilledHandler and MechWasSelectedHandler. It can become null when
    /// UpdateMechInfo reports an empty selection, and slot clicks then dispatch that null.
    /// </summary>
    private MechFullInfo _mech;
    /// <summary>
    /// This is the mech's position in the 3D list's array, not its GarageSlotIndex.
    /// ChangeMechClickHandler hands it on as the garage slot being changed.
    /// </summary>
    private int _mechIndex;

    public void OnRegister()
    {
        _view.OnBackClick.MapListener(BackClickHandler).DisposeWith(_view);
        // Steps the 3D list one mech forward; the previous-mech button uses -1 for the reverse
        // direction.
        _view.OnNextMechClick.MapListener(() => _view.List.SwitchMech(1, true)).DisposeWith(_view);
        _view.OnInfoClick.MapListener(InfoClickHandler).DisposeWith(_view);
        _view.OnPrevMechClick.MapListener(() => _view.List.SwitchMech(-1, true)).DisposeWith(_view);
        _view.OnUpgradeClick.MapListener(UpgradeClickHandler).DisposeWith(_view);
        _view.OnChangeMechClick.MapListener(ChangeMechClickHandler).DisposeWith(_view);
        _view.OnMechViewClick.MapListener(MechViewClickHandler).DisposeWith(_view);

        _view.OnMechTabClick.MapListener(_view.List.SelectMechByIndex).DisposeWith(_view);
        _view.OnEquipmentSlotClick.MapListener(EquipmentSlotClickHandler).DisposeWith(_view);
        _view.OnModuleSlotClick.MapListener(ModuleSlotClickHandler).DisposeWith(_view);

        _view.List.OnMechInfoFilled.MapListener(MechInfoFilledHandler).DisposeWith(_view);
        _view.List.OnMechListUpdated.MapListener(MechListUpdatedHandler).DisposeWith(_view);

        _view.List.OnListDraggingStarted.MapListener(_view.HideControls).DisposeWith(_view);
        _view.List.OnListSnappingStarted.MapListener(_view.HideControls).DisposeWith(_view);
        _view.List.OnListSnappingFinished.MapListener(_view.ShowControls).DisposeWith(_view);
        _view.List.OnMechWasSelected.MapListener(MechWasSelectedHandler).DisposeWith(_view);
        _view.List.OnDoubleClicked.MapListener(InfoClickHandler).DisposeWith(_view);

        // Subscribes to mail. The returned handle is tied to the view, so the subscription ends
        // when the view's disposables are released.
        this.SubscribeAsDisposable().DisposeWith(_view);

        // Checked only once, at registration. If the modules service is disabled, the module slots
        // stay locked for this registration.
        CheckAndLockModules();
    }

    public void OnRemove()
    {
    }

    public void MailReceived(ItemUpdatedMessage message)
    {
        // Items that are not MechFullInfo are ignored.
        MechFullInfo mechInfo = message.Item as MechFullInfo;

        if (mechInfo == null)
            return;

        // The steps run in a fixed order. First the cached instance is dropped and the 3D list is
        // rebuilt. Then the matching array entry is replaced. Finally UpdateMechInfo re-reads the
        // selected mech from Player.garage and refills the panels.
        MechsInstancesCache.instance.DestroyCache(mechInfo);

        _view.List.Update3DMechsList();
        _view.List.UpdateLocalArray(mechInfo);
        _view.List.UpdateMechInfo();
    }

    private void BackClickHandler()
    {
        _screenManager.ShowPreviousScreen();
    }

    private void InfoClickHandler()
    {
        // A double-click on the 3D list is also routed here.
        _fullInfoPopupSignal.Dispatch(_view.List.SelectedMech);
    }

    private void UpgradeClickHandler()
    {
        if (_view.List.SelectedMech == null)
            return;

        BaseUIScreenPartUtils.OnUpgradeButtonClicked(_view.List.SelectedMech, "mech_switch");
    }

    private void ChangeMechClickHandler()
    {
        // Passes the list index from the last selection, not the mech's GarageSlotIndex.
        MenuContext.CoreGameUI.ChangingGarageSlot = _mechIndex;
        _screenManager.ShowScreen(ScreensManager.Screens.ChangeMech);
    }

    private void MechViewClickHandler()
    {
        _screenManager.ShowScreen(ScreensManager.Screens.MechView);
    }

    private void EquipmentSlotClickHandler(int index)
    {
        // Snaps to the stored selection and records it as GarageSelectedMech before the change
        // signal goes out.
        _view.List.SelectMech();
        _changeEquipmentSignal.Dispatch(new EquipmentSlotInfo { Mech = _mech, SlotId = index });
    }

    private void ModuleSlotClickHandler(int index)
    {
        _view.List.SelectMech();
        _changeModuleSignal.Dispatch(new EquipmentSlotInfo { Mech = _mech, SlotId = index });
    }

    private void MechInfoFilledHandler(MechFullInfo mech)
    {
        _mech = mech;

        _view.SetInfo(_mech);
        _view.SetStats(_mech);
        _view.SetResists(_mech);
        _view.SetEquipment(_mech);
        _view.SetModules(_mech);
        _view.SetUpgradeButton(_mech);
    }

    private void MechWasSelectedHandler(int index, MechFullInfo mech)
    {
        _mech = mech;
        _mechIndex = index;
        // The tab is chosen by the mech's GarageSlotIndex, while _mechIndex keeps the list
        // position.
        _view.SelectTab(mech.GarageSlotIndex);
        MenuContext.CoreGameUI.GarageSelectedMech = _mech;
    }

    private void MechListUpdatedHandler()
    {
        // The tabs are built from GetPresetMechs(true), whereas MechListView3D.UpdateMechsList
        // loads GetPresetMechs(false).
        _view.SetupMechTabController(MenuContext.GaragePresetsService.GetPresetMechs(true));
    }

    private void CheckAndLockModules()
    {
        if (!_modulesService.IsEnabled)
        {
            _view.LockModules();
        }
    }
}
}
