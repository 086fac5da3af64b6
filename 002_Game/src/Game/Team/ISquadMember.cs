namespace Game.Team
{
    /// <summary>
    /// Squad member of player
    /// </summary>
    public interface ISquadMember
    {
        /// <summary>
        /// Current player squad id
        /// </summary>
        string SquadId { get; set; }

        /// <summary>
        /// Indicator that player squad is same as my squad
        /// </summary>
        bool IsInMySquad { get; set; }
    }
}
