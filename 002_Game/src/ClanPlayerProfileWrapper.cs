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
}
