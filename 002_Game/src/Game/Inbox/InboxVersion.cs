/*
 * Inbox versions, where V1 is zero and so the default value of this enum.
 */
namespace Game.Inbox
{
    public enum InboxVersion
    {
        V1, V2
    }
}
