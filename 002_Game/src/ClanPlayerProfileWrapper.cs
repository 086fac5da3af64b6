using BattleMechs.Client.Api.V1.Clans;

/// <summary>
/// A player's clan profile as the clan popups and list elements show it.
/// </summary>
public class ClanPlayerProfileWrapper : ClanMember
{
	public ClanPlayerProfileWrapper(PlayerProfile playerProfile)
		: base(playerProfile)
	{
	}

	/// <summary>
	/// A participant of the given clan as the server sent him (with his league and online state).
	/// </summary>
	public ClanPlayerProfileWrapper(ClanProfileWrapper clan, ClanParticipant participant)
		: base(participant.Player)
	{
		Clan = new PlayerClan { Details = clan, RoleId = participant.RoleId };
	}
}
