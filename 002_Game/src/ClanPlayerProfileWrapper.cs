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
	/// A participant of the given clan (the player's own).
	/// </summary>
	public ClanPlayerProfileWrapper(ClanProfileWrapper clan, ClanParticipant participant)
		: base(participant)
	{
		Clan.Details = clan;
	}
}
