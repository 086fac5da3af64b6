namespace MVCS.Model
{
    /// <summary>
    /// The buff shop's tabs: the player's active buffs, then one tab per buff type, each named as
    /// the server names the type.
    /// </summary>
    public enum BuffShopMode
    {
        Active,
        Battle,
        Defence,
        Farm
    }
}
