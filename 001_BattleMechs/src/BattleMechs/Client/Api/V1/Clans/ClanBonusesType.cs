namespace BattleMechs.Client.Api.V1.Clans
{
    /// <summary>
    /// The kinds of a clan's bonuses (its prizes); the post-combat row only names the type.
    /// </summary>
    public enum ClanBonusesType
    {
    }
}
