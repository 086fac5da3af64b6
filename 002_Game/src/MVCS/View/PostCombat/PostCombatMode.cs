namespace MVCS.View.PostCombat
{
    //post combat main view modes
    public enum PostCombatMode
    {
        /// <summary>
        /// Declaration order sets each member's int value; Team is 0.
        /// </summary>
        Team,
        PlayersList,
        Rewards,
        Clan,
        Player
    }
}
