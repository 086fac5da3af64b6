/*
 * Status of a scheduled event: not started, active or closed, with NOT_STARTED as the default.
 */
namespace Game.Inbox
{
    public enum ScheduledEventStatus
    {
        NOT_STARTED,
        ACTIVE,
        CLOSED,
    }
}
