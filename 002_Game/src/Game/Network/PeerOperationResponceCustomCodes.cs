/*
 * Custom short codes of peer operation responses, with Ok as zero.
 */
namespace Game.Network
{
    public enum PeerOperationResponceCustomCodes : short
    {
        Ok = 0,
        Busy = 30001,
        Banned = 30003
    }
}
