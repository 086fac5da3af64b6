/*
 * Flag set of extra tooltip requirements, whose only member is SquadsAvailable (1).
 */
using System;

namespace Game.UI.MatchMaking.Tooltip
{
    [Flags]
    public enum TooltipCustomRequirements
    {
        SquadsAvailable = 1
    }
}
