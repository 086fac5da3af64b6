/*
 * Request states: created, active and closed, with CREATED as the default.
 */
namespace Game.Requests
{
    public enum State
    {
        CREATED,
        ACTIVE,
        CLOSED
    }
}
