using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Duels;

/// <summary>
/// The player's duel as the duel screens read it (PlayerContext.DuelManager.Duel): its id, its
/// state on the server, its two teams and the player's role in it.
/// </summary>
public class DuelInfo
{
	/// <summary>
	/// What the player may do in the duel: the duel master (the leader of the maker's team) sets
	/// its preferences, a team leader leads the other team into battle, a member follows.
	/// </summary>
	public enum Role
	{
		Member,
		TeamLeader,
		DuelMaster
	}

	/// <summary>
	/// One side of the duel: its places, the first one its leader's.
	/// </summary>
	public class Team
	{
		public Team(DuelTeam team, string myId)
		{
			Slots = new List<DuelSlot>();
			if (team != null && team.Slots != null)
			{
				foreach (DuelTeam.Slot slot in team.Slots)
				{
					Slots.Add(new DuelSlot(slot, null));
				}
			}
			IsMine = Slots.Exists(slot => slot.PlayerId == myId);
			Ready = team != null && team.Ready;
		}

		public List<DuelSlot> Slots { get; private set; }

		public bool IsMine { get; private set; }

		public bool Ready { get; private set; }

		public string LeaderId
		{
			get { return Slots.Count > 0 ? Slots[0].PlayerId : null; }
		}
	}

	public DuelInfo(string id, Duel state, string myId)
	{
		Id = id;
		State = state;
		Team1 = new Team(state.Team1, myId);
		Team2 = new Team(state.Team2, myId);
		if (Team1.LeaderId == myId)
			MyRole = Role.DuelMaster;
		else if (Team2.LeaderId == myId)
			MyRole = Role.TeamLeader;
		else
			MyRole = Role.Member;
	}

	public string Id { get; private set; }

	public Duel State { get; private set; }

	public Team Team1 { get; private set; }

	public Team Team2 { get; private set; }

	/// <summary>
	/// The team the player is in (null: in neither).
	/// </summary>
	public Team MyTeam
	{
		get { return Team1.IsMine ? Team1 : Team2.IsMine ? Team2 : null; }
	}

	public Role MyRole { get; private set; }

	public bool IsMadeByAdmin
	{
		get { return State.IsMadeByAdmin; }
	}
}
