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

	/// <summary>
	/// A player of a league scoreboard, with his league score.
	/// </summary>
	public ClanPlayerProfileWrapper(BattleMechs.Client.Api.V1.Leagues.ScoreboardEntry score)
		: base(score.Player)
	{
		Score = score;
	}

	/// <summary>
	/// The player's league score where he was met on a scoreboard; null elsewhere.
	/// </summary>
	public BattleMechs.Client.Api.V1.Leagues.ScoreboardEntry Score { get; set; }

	/// <summary>
	/// A participant of the given clan as the server sent him (with his league and online state).
	/// </summary>
	public ClanPlayerProfileWrapper(ClanProfileWrapper clan, ClanParticipant participant)
		: base(participant.Player)
	{
		Clan = new PlayerClan { Details = clan, RoleId = participant.RoleId };
	}
}
