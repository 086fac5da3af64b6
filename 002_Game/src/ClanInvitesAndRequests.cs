using System.Collections.Generic;

/// <summary>
/// The invites and requests of a clan or of the player, as the invite lists read them.
/// </summary>
public class ClanInvitesAndRequests
{
	public readonly List<ClanInviteRequestUnified> list;

	public ClanInvitesAndRequests(List<ClanInviteRequestUnified> list)
	{
		this.list = list;
	}
}
