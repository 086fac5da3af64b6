/*
 * Combinable flags where None is 0, so ActorIsDead|MatchNotStarted equals 6.
 */
using System;

namespace UI.Battle.BattleCurrency
{
    [Flags]
    public enum MatchAndActorStatusForCurrency
    {
        None = 0,
        ActorIsAlive = 0x1, // 1
        ActorIsDead = 0x2, // 2
        MatchNotStarted = 0x4, // 4
    }
}
