/// <summary>
/// Members are numbered 0 to 3 in declared order; inserting one renumbers later roles.
/// </summary>
public enum ClanRole
{
    None,
    Member,
    Officer,
    Owner,
    /// <summary>
    /// The older names the clan screen's files use: a candidate is not yet in the clan, a recruit
    /// is a member of the lowest rank.
    /// </summary>
    Candidate = None,
    Recruit = Member
}
