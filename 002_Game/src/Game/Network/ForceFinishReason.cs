/*
 * Reasons a peer task can be force-finished: a forced failure or a timeout.
 */
namespace Game.Network
{
    public enum ForceFinishReason
    {
        FORCE_FAIL,
        TIMEOUT,
    }
}
