/*
 * Match type flags in which each member is a distinct power of two, so values combine with bitwise
 * OR. No member is zero, so default(MatchType) has no name.
 */
namespace Game.Match
{
    using System;

    [Flags]
    public enum MatchType
    {
        Single = 1,
        DM = 2,
        TDM = 4,
        KOH = 8,
        TutorialKOH = 16,
        BotKOH = 32,
        SingleTDM = 64,
        KingOfTheHill = 128,
        SingleKingOfTheHill = 256,
        FreeForAll = 512
    }
}
