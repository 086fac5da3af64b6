using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Battle
{
    /// <summary>
    /// The server's result of a battle (BattleResource): whether all its logs are in, the score
    /// lines, the player's rewards and repair, the teams' scores and the league's outcome. Like
    /// DuelResultMessage, untagged fields keep their C# names as XML element names.
    /// </summary>
    [XmlRoot("battleResultMessage")]
    public class BattleResultMessage
    {
        public bool complete;

        [XmlElement()]
        public Collection<ScoreLineMessage> scores;

        [XmlElement("rewards")]
        public Collection<Reward> rewards;

        public Reward repair;

        /// <summary>
        /// Indexed by team id; each item is a repeated teamScores element.
        /// </summary>
        [XmlElement(ElementName = "teamScores")]
        public int[] TeamScores;

        [XmlElement("league")]
        public LeagueResultMessage League;
    }
}
