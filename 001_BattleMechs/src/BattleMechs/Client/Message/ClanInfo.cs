namespace BattleMechs.Client.Message
{
    /// <summary>
    /// A clan's info message. Only named by SelectLeagueWidget's imports; no message of the tree carries it.
    /// </summary>
    public class ClanInfo
    {
    }
}
