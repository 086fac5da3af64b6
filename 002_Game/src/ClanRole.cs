/// <summary>
/// Members are numbered 0 to 3 in declared order; inserting one renumbers later roles.
/// </summary>
public enum ClanRole
{
    None,
    Member,
    Officer,
    Owner
}
