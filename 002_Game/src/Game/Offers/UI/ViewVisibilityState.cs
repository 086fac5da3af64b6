/*
 * How much of a view is visible: none of it, part of it, or all of it.
 */
namespace Game.Offers.UI
{
    public enum ViewVisibilityState
    {
        Invisible,
        VisiblePartially,
        Visible
    }
}
