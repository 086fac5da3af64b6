/*
 * Spawn panel flags where None is zero, so SpawnPanelHidden|AllMechsAreDead gives 9.
 */
using System;

namespace UI.Battle.BattleCurrency
{
    [Flags]
    public enum SpawnPanelStatusForCurrency
    {
        None = 0,
        SpawnPanelHidden = 0x1, // 1
        SpawnPanelShown = 0x2, // 2
        CantBeShown = 0x4, // 4
        AllMechsAreDead = 0x8, // 8
    }
}
