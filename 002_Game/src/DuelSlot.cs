using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Duels;

/// <summary>
/// One place in a duel team as the duel screens show it: the state of the place, its player and
/// the player's profile (null until resolved).
/// </summary>
public class DuelSlot
{
	public enum SlotState
	{
		OnlineMember,
		OfflineMember,
		PendingInvite,
		ExpiredInvite,
		RejectedInvite
	}

	public DuelSlot(DuelTeam.Slot slot, PlayerProfile profile)
	{
		PlayerId = slot.PlayerId;
		Profile = profile;
		State = StateOf(slot);
	}

	public string PlayerId { get; private set; }

	public PlayerProfile Profile { get; private set; }

	public SlotState State { get; private set; }

	private static SlotState StateOf(DuelTeam.Slot slot)
	{
		if (slot is DuelTeam.OnlineMember)
		{
			return SlotState.OnlineMember;
		}
		if (slot is DuelTeam.OfflineMember)
		{
			return SlotState.OfflineMember;
		}
		if (slot is DuelTeam.PendingInvite)
		{
			return SlotState.PendingInvite;
		}
		return slot is DuelTeam.ExpiredInvite ? SlotState.ExpiredInvite : SlotState.RejectedInvite;
	}
}
