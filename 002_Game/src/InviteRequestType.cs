/// <summary>
/// Whether a clan membership entry is a clan's invite or a player's request to join; invites
/// come first (the lists treat 0 as an invite).
/// </summary>
public enum InviteRequestType
{
	Invite,
	Request
}
