namespace MVCS.Services.Player
{
    /// <summary>
    /// The player's state as the menu's services see it.
    /// </summary>
    public interface IPlayerService
    {
        /// <summary>
        /// True once the player's data has come from the server.
        /// </summary>
        bool IsLoaded { get; }
    }
}
