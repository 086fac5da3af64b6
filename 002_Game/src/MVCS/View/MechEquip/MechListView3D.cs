/*
 * Extends MechsListViewUIScreenPart. It turns the base 3D list's drag, snap, click and selection
 * callbacks into signals for the mediator. It loads its mechs from the active garage preset. After
 * a rebuild it restores the selection to GarageSelectedMech. It can replace one entry with an
 * updated mech and refill the panels from Player.garage.
 */
using GameUI;
using MVCS.Model;
using UnityEngine;
using strange.extensions.signal.impl;

namespace MVCS.View.MechEquip
{
public class MechListView3D : MechsListViewUIScreenPart
{
    public readonly Signal<MechFullInfo> OnMechInfoFilled = new Signal<MechFullInfo>();
    public readonly Signal OnMechListUpdated = new Signal();

    public readonly Signal OnListDraggingStarted = new Signal();
    public readonly Signal OnListSnappingStarted = new Signal();
    public readonly Signal OnListSnappingFinished = new Signal();
    public readonly Signal<int, MechFullInfo> OnMechWasSelected = new Signal<int, MechFullInfo>();
    public readonly Signal OnDoubleClicked = new Signal();

    public MechFullInfo SelectedMech { get { return _selectedMech; } }

    public override void Update3DMechsList()
    {
        base.Update3DMechsList();
        // Runs after the base rebuild, so the saved selection is restored on the new list.
        ActivateSavedMode();
    }

    protected override void On3DListStartSnapping(Garage3DMechList list3D)
    {
        OnListSnappingStarted.Dispatch();
    }

    protected override void On3DListSnapped(Garage3DMechList list3D)
    {
        // Selects the mech the 3D list snapped to, then reports that snapping has finished.
        SelectMech(list3D.snappedIndex);
        OnListSnappingFinished.Dispatch();
    }

    protected override void UpdateMechsList()
    {
        // Passes false to GetPresetMechs; the mediator's tabs use true.
        _mechs = Game.Core.MenuContext.GaragePresetsService.GetPresetMechs(false);
        OnMechListUpdated.Dispatch();
    }

    private void ActivateSavedMode()
    {
        // Matches by Id and skips empty entries. For [null, A, B] with B saved, the index becomes
        // 2. With no match, the previous _selectedMechIndex is kept.
        for (var i = 0; i < _mechs.Count; i++)
        {
            MechFullInfo mech = _mechs[i];
            if (mech != null && mech.Id == Game.Core.MenuContext.CoreGameUI.GarageSelectedMech.Id)
            {
                _selectedMechIndex = i;
                break;
            }
        }

        SelectMechByIndex(_selectedMechIndex);
    }

    private void FillMechInfo(MechFullInfo mech)
    {
        OnMechInfoFilled.Dispatch(mech);
    }

    protected override void OnMechSelected()
    {
        base.OnMechSelected();
        // Info is dispatched before OnMechWasSelected, so the mediator fills the panels before it
        // stores the index and selects the tab.
        FillMechInfo(_selectedMech);
        OnMechWasSelected.Dispatch(_selectedMechIndex, _selectedMech);
    }

    protected override void OnDoubleClick(int slot)
    {
        OnDoubleClicked.Dispatch();
    }

    /// <summary>
    /// Single clicks are ignored; only double clicks are reported.
    /// </summary>
    protected override void OnSingleClick(int slot)
    {
    }

    protected override void OnStartDragging()
    {
        base.OnStartDragging();
        OnListDraggingStarted.Dispatch();
    }

    public void UpdateMechInfo()
    {
        // An empty selection still notifies listeners, with null.
        if (_selectedMech == null)
        {
            FillMechInfo(null);
            return;
        }

        // Replaces the selection with the garage's current copy, found by Id.
        _selectedMech = Player.garage.GetMechInfoById(_selectedMech.Id);

        if (_mechsList3D != null)
            _mechsList3D.SelectMechAndSnap(_selectedMech.Id);

        FillMechInfo(_selectedMech);

    }

    public void UpdateLocalArray(MechFullInfo mechInfo)
    {
        for (int i = 0; i < _mechs.Count; i++)
        {
            if (_mechs[i] == null)
                continue;

            // Only the first entry with a matching Id is replaced; empty entries are skipped.
            if (_mechs[i].Id.Equals(mechInfo.Id))
            {
                _mechs[i] = mechInfo;
                break;
            }
        }

        _mechsList3D.mechs = _mechs;
    }

    public void SelectMechByIndex(int index)
    {
        SelectMech(index);
        // Selects the entry and then brings it into view.
        MakeSelectedMechVisible(true);
    }

    /// <summary>
    /// Uses the stored _selectedMechIndex, snaps to that robot (when a 3D list is attached, as
    /// UpdateMechInfo checks) and records it as GarageSelectedMech.
    /// </summary>
    public void SelectMech()
    {
        if (_mechsList3D != null)
            _mechsList3D.SelectMechAndSnap(_mechs[_selectedMechIndex].Id);
        Game.Core.MenuContext.CoreGameUI.GarageSelectedMech = _mechs[_selectedMechIndex];
    }
}
}
