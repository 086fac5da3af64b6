/*
 * Reasons a peer task failed, where Busy and Banned match names in
 * PeerOperationResponceCustomCodes.
 */
namespace Game.Network
{
    public enum PeerTaskFailReason
    {
        Busy,
        Banned,
        Unknown,
        ForceFail,
        Timeout,
    }
}
