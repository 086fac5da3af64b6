/*
 * Equipment strip view state: Storage or Shop mode, details mode and selected index; Direction
 * casts to +1 or -1.
 */
using UnityEngine;

namespace MVCS.View.EquipmentStrip
{
    public enum Direction
    {
        Next = 1,
        Prev = -1
    }

    public enum EquipmentStripViewMode
    {
        Storage,
        Shop
    }

    public interface IEquipmentView
    {
        EquipmentStripViewMode StripViewMode { get; }
        GameUI.EquipmentViewMode DetailsViewMode { get; }
        int SelectedIndex { get; }
    }
}
