namespace BattleMechs.Client.Message.Popup
{
    /// <summary>
    /// The look of a server popup. No caller names a member, so none is declared; MessagePack
    /// carries the value as a number.
    /// </summary>
    public enum PopupStyle
    {
    }
}
