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
	/// The profile of a player seen on a store (the player's platform).
	/// </summary>
	public ClanPlayerProfileWrapper(string store, PlayerProfile playerProfile)
		: this(playerProfile)
	{
		Store = store;
	}

	public string Store { get; set; }
}
