/*
 * A tab button for one preset slot, with normal, empty and locked visuals that SetMech and SetNull
 * switch between. It registers with the SelectGroup that MechEquipSlotsWidget assigns, and its
 * click asks that group to select it.
 */
using Solvovel.App.Components;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using GameUI;

namespace MVCS.View.MechEquip
{
public class MechEquipSlotButton : MonoBehaviour, ISelectable
{
    [SerializeField]
    private Button _button;

    [SerializeField]
    private GameObject _activeMode;

    [SerializeField]
    private EquipmentRenderer _icon;

    [SerializeField]
    private GameObject _alarm;

    [SerializeField]
    private GameObject _normalState;

    [SerializeField]
    private GameObject _emptyState;

    [SerializeField]
    private GameObject _lockedState;

    /// <summary>
    /// Read in Awake, so it has to be assigned before this component's Awake runs.
    /// </summary>
    public SelectGroup<MechEquipSlotButton> SelectGroup;

    /// <summary>
    /// Stays -1 until SetMech runs. SetMech passes -1 for an empty slot and otherwise a count that
    /// skips empty slots.
    /// </summary>
    private int _mechIndex = -1;

    public int MechIndex { get { return _mechIndex; } }

    private void Awake()
    {
        SelectGroup.Register(this);
        _button.onClick.MapListener(() => SelectGroup.Select(this));
    }

    public void SetSelection(bool isSelected)
    {
        _activeMode.TrySetActive(isSelected);
    }

    public void SetMech(MechFullInfo mech, int index)
    {
        _lockedState.TrySetActive(false);
        _emptyState.TrySetActive(mech == null);
        _normalState.TrySetActive(mech != null);
        // Empty slots cannot be clicked. SetNull also disables the button for locked positions.
        _button.enabled = mech != null;

        mech.May(_icon.RenderMech);
        _alarm.TrySetActive(mech != null && !mech.IsFullyEquipped);
        _mechIndex = index;
    }

    /// <summary>
    /// Used for button positions past the end of the mech list. It shows only the locked visual and
    /// hides the icon and alarm.
    /// </summary>
    public void SetNull()
    {
        _lockedState.TrySetActive(true);
        _emptyState.TrySetActive(false);
        _normalState.TrySetActive(false);
        _button.enabled = false;
        _icon.TrySetActive(false);
        _alarm.TrySetActive(false);
    }
}
}
