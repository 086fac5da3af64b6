using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;

/// <summary>
/// The current player's clan with its roster, as ClanController keeps it. Answers who is in it and
/// which role the current player holds.
/// </summary>
public class MyClan : Clan
{
	private readonly string _myPlayerId;

	public MyClan(ClanWithParticipants details, string myPlayerId)
	{
		_myPlayerId = myPlayerId;
		Id = details.Id;
		Name = details.Name;
		Abbreviation = details.Abbreviation;
		Slogan = details.Slogan;
		Score = details.Score;
		Place = details.Place;
		Participants = details.Participants ?? new List<ClanParticipant>();
		ParticipantsCount = Participants.Count;
		ClanParticipant owner = Participants.Find(x => x.RoleId == ClanRoleUtils.OwnerRoleId);
		Owner = owner != null ? owner.Player : null;
	}

	public List<ClanParticipant> Participants { get; private set; }

	/// <summary>
	/// None while the current player is not on the roster.
	/// </summary>
	public ClanRole MyRole
	{
		get
		{
			ClanParticipant me = FindParticipant(_myPlayerId);
			return me == null ? ClanRole.None : me.RoleId.GetPlayerRole();
		}
	}

	/// <summary>
	/// True when someone besides the current player is on the roster.
	/// </summary>
	public bool HasMembersExceptMe
	{
		get { return Participants.Exists(x => x.Player != null && x.Player.Id != _myPlayerId); }
	}

	public bool IsPlayerClanMember(string playerId)
	{
		return FindParticipant(playerId) != null;
	}

	/// <summary>
	/// The member's clan profile, or null when the player is not in this clan.
	/// </summary>
	public ClanPlayerProfileWrapper GetClanMemberById(string playerId)
	{
		ClanParticipant participant = FindParticipant(playerId);
		return participant == null ? null : new ClanPlayerProfileWrapper(new ClanMember(participant));
	}

	private ClanParticipant FindParticipant(string playerId)
	{
		return Participants.Find(x => x.Player != null && x.Player.Id == playerId);
	}
}
