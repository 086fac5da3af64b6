/*
 * Holds a row of MechEquipSlotButton tabs that share one SelectGroup and exposes its OnSelect. It
 * shows the active preset number and fills the tabs from a mech list. Positions beyond the list
 * are shown as locked.
 */
using System.Collections.Generic;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace MVCS.View.MechEquip
{
public class MechEquipSlotsWidget : MonoBehaviour
{
    [SerializeField]
    private MechEquipSlotButton[] _buttons;

    [SerializeField]
    private Text _presetNumber;

    private readonly SelectGroup<MechEquipSlotButton> _slotSelectGroup = new SelectGroup<MechEquipSlotButton>();

    public Signal<MechEquipSlotButton> OnSelect { get { return _slotSelectGroup.OnSelect; } }

    private void Awake()
    {
        foreach (var button in _buttons)
            button.SelectGroup = _slotSelectGroup;

        // ActivePreset counts from zero, so preset 0 is shown as "1".
        _presetNumber.TrySetText((Game.Core.MenuContext.GaragePresetsService.ActivePreset + 1).ToString());
    }

    private void Start()
    {
        _buttons[0].May(_slotSelectGroup.Select);
    }

    public void SetSelectedByIndex(int index)
    {
        _buttons[index].May(_slotSelectGroup.Select);
    }

    public void SetupMechs(List<MechFullInfo> mechs)
    {
        int i = 0;
        // Indices count only non-null mechs. For [A, null, B] the buttons get 0, -1 and 1, which
        // match positions in a list without empty entries.
        int mechIndex = -1;

        for (; i < mechs.Count; i++)
            _buttons[i].SetMech(mechs[i], mechs[i] != null ? ++mechIndex : -1);
        
        // Continues from where the first loop stopped, so every remaining button gets the locked
        // state.
        for (; i < _buttons.Length; i++)
            _buttons[i].SetNull();
    }
}
}
