/*
 * Byte operation codes that run in sequence from 0x65 (101) to 0x6a (106).
 */
namespace Game.Network
{
    public enum WWROpCodes : byte
    {
        JoinMatchMaking = 0x65,
        AddSquadToMatchmaking = 0x66,
        IsSquadExists = 0x67,

        CallProcedure = 0x68,

        KeepAlive = 0x69,

        LockTargetButtonUsage = 0x6a
    }
}
