/*
 * Combinable flags: Enabled together with CanResurrectForTokens gives 3.
 */
using System;

namespace UI.Battle.BattleCurrency
{
    [Flags]
    public enum ResurrectionServiceState
    {
        Enabled = 0x1, // 1
        CanResurrectForTokens = 0x2, // 2
    }
}
