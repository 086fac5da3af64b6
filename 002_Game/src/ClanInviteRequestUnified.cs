/*
 * Puts four kinds of membership records into one shape for the list UI. Invites and requests seen
 * from a clan's side fill PlayerTarget, and those seen from a player's side fill ClanTarget with a
 * wrapped clan profile. Each constructor sets Type and Status and keeps the source record, so only
 * one of the two targets is filled.
 */
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;

public class ClanInviteRequestUnified
{
	public BattleMechs.Client.Api.V1.Players.Player PlayerTarget;
	public readonly ClanProfileWrapper ClanTarget;
	public readonly InviteRequestType Type;
	public ClanMembershipStatus Status;
	/// <summary>
	/// Holds the source record as object, and Type alone does not tell which of the two record
	/// kinds for that type is stored.
	/// </summary>
	public readonly object TargetType;

	public ClanInviteRequestUnified(ClanRequestsOfMembership requestClan)
	{
		PlayerTarget = requestClan.Requester;
		Status = requestClan.Status;
		Type = InviteRequestType.Request;
		TargetType = requestClan;
	}
	public ClanInviteRequestUnified(InviteToClan inviteClan)
	{
		PlayerTarget = inviteClan.InvitedPlayer;
		Status = inviteClan.Status;
		Type = InviteRequestType.Invite;
		TargetType = inviteClan;
	}

	public ClanInviteRequestUnified(PlayerRequestToClan requestPlayer)
	{
		ClanTarget = new ClanProfileWrapper(requestPlayer.Clan);
		Status = requestPlayer.Status;
		Type = InviteRequestType.Request;
		TargetType = requestPlayer;
	}
	public ClanInviteRequestUnified(PlayerInviteToClan invitePlayer)
	{
		ClanTarget = new ClanProfileWrapper(invitePlayer.Clan);
		Status = invitePlayer.Status;
		Type = InviteRequestType.Invite;
		TargetType = invitePlayer;
	}
}
