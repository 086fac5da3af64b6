/*
 * Byte event codes: matchmaking join and leave use 0xff and 0xfe, and the others are 103–105.
 */
namespace Game.Network
{
    public enum WWREventCodes : byte
    {
        JoinMatchmaking = 0xff,
        LeaveMatchmaking = 0xfe,

        RedirectToRoom = 103,

        OnProcedureCalled = 104,
        OnMatchingPlayersCountChanged = 105,
    }
}
