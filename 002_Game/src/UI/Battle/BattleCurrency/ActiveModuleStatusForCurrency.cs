/*
 * Bit flags that combine by OR, so setting both gives 3.
 */
using System;

namespace UI.Battle.BattleCurrency
{
    [Flags]
    public enum ActiveModuleStatusForCurrency
    {
        AtLeastOneMechHasActiveModule = 0x1, // 1
        CurrentMechHasActiveModule = 0x2, // 2
    }
}
