/// <summary>
/// Reads the server's clan role ids ("clan.owner", "clan.officer", "clan.member").
/// </summary>
public static class ClanRoleUtils
{
	public const string OwnerRoleId = "clan.owner";
	public const string OfficerRoleId = "clan.officer";
	public const string MemberRoleId = "clan.member";

	/// <summary>
	/// An unknown or missing role id is None: not a member.
	/// </summary>
	public static ClanRole GetPlayerRole(this string roleId)
	{
		switch (roleId)
		{
			case OwnerRoleId:
				return ClanRole.Owner;
			case OfficerRoleId:
				return ClanRole.Officer;
			case MemberRoleId:
				return ClanRole.Member;
			default:
				return ClanRole.None;
		}
	}

	/// <summary>
	/// The server's id of a role; None (no member) has none.
	/// </summary>
	public static string GetRoleId(this ClanRole role)
	{
		switch (role)
		{
			case ClanRole.Owner:
				return OwnerRoleId;
			case ClanRole.Officer:
				return OfficerRoleId;
			case ClanRole.Member:
				return MemberRoleId;
			default:
				return null;
		}
	}
}
