/*
 * Rule for an inbox tile's visibility: either always shown or always hidden.
 */
namespace Game.Inbox.UI
{
    public enum TileShowRule
    {
        SHOW_ALWAYS,
        HIDE_ALWAYS,
    }
}
