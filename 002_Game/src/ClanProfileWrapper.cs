using BattleMechs.Client.Api.V1.Clans;

/// <summary>
/// A clan as the clan lists, invites and popups show it, copied from any clan message (or from
/// MyClan).
/// </summary>
public class ClanProfileWrapper : Clan
{
	public ClanProfileWrapper(Clan clan)
	{
		Id = clan.Id;
		Name = clan.Name;
		Abbreviation = clan.Abbreviation;
		Slogan = clan.Slogan;
		Score = clan.Score;
		Place = clan.Place;
		ParticipantsCount = clan.ParticipantsCount;
		Capacity = clan.Capacity;
		Owner = clan.Owner;
	}
}
