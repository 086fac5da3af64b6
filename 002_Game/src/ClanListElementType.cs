/// <summary>
/// What a row of the clan lists shows: a section title, an invite or request, a clan, a member.
/// </summary>
public enum ClanListElementType
{
	Title,
	Invite,
	Request,
	/// <summary>
	/// The request lists' name for a request row.
	/// </summary>
	JoinRequest = Request,
	ClanList,
	ClanMemberList,
	LastRowTooltip,
	ClanSingleForClan,
	ClanSingleForPlayer,
	PlayerSingle
}
