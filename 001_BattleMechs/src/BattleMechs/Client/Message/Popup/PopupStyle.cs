namespace BattleMechs.Client.Message.Popup
{
    /// <summary>
    /// The look of a server popup. No caller names a member but the plain look, the value a
    /// popup without a style takes; XML writes and reads it by name, MessagePack as a number.
    /// </summary>
    public enum PopupStyle
    {
        DEFAULT = 0
    }
}
