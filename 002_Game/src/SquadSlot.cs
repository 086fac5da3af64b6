using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Squads2;

/// <summary>
/// One place in the squad as the squad screens show it: the server's slot, the resolved profile of
/// its player and whether it is the leader's (slot 0).
/// </summary>
public class SquadSlot
{
	public enum SlotType
	{
		OnlineMember,
		OfflineMember,
		PendingInvite,
		ExpiredInvite,
		RejectedInvite
	}

	private readonly Squad.Slot _slot;

	public SquadSlot(Squad.Slot slot, PlayerProfile playerProfile, bool isLeader)
	{
		_slot = slot;
		PlayerProfile = playerProfile;
		IsLeader = isLeader;
		Type = TypeOf(slot);
	}

	public PlayerProfile PlayerProfile { get; private set; }

	public bool IsLeader { get; private set; }

	public SlotType Type { get; private set; }

	/// <summary>
	/// True while a member of this slot plays a match; an invite is never in game.
	/// </summary>
	public bool InGame
	{
		get
		{
			var online = _slot as Squad.OnlineMember;
			if (online != null)
			{
				return online.InGame;
			}
			var offline = _slot as Squad.OfflineMember;
			return offline != null && offline.InGame;
		}
	}

	/// <summary>
	/// The reason of a rejected invite; null for any other slot or when none was given.
	/// </summary>
	public InviteRejectionReason InviteRejectionReason
	{
		get
		{
			var rejected = _slot as Squad.RejectedInvite;
			return rejected != null ? rejected.Reason : null;
		}
	}

	private static SlotType TypeOf(Squad.Slot slot)
	{
		if (slot is Squad.OnlineMember)
		{
			return SlotType.OnlineMember;
		}
		if (slot is Squad.OfflineMember)
		{
			return SlotType.OfflineMember;
		}
		if (slot is Squad.PendingInvite)
		{
			return SlotType.PendingInvite;
		}
		return slot is Squad.ExpiredInvite ? SlotType.ExpiredInvite : SlotType.RejectedInvite;
	}
}
