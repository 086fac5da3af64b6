/*
 * UI control states: disabled, enabled and active, with Disabled as the default.
 */
namespace Game.UI
{
    public enum UIControlState
    {
        Disabled,
        Enabled,
        Active
    }
}
