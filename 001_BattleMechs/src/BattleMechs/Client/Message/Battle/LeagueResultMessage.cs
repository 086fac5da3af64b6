/*
 * XML-only league result for one player. It holds the division transition and change action,
 * season game and win counts, soft, hard and wp reward amounts, any skipped divisions and a chest
 * reward. TransitionMessage is shared with the clan league result.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message.battle.League;
using BattleMechs.Client.Message.Chest;

namespace BattleMechs.Client.Message.Battle
{
    [XmlRoot("leagueResultMessage")]
    public class LeagueResultMessage
    {
        [XmlElement(ElementName = "playerId")]
        public string PlayerId;

        [XmlElement(ElementName = "transition")]
        public TransitionMessage Transition;

        [XmlElement(ElementName = "changeDivision")]
        public ChangeDivisionAction ChangeDivision;
        
        /// <summary>
        /// Plain int counters fall back to 0 when their element is missing, so an absent count
        /// looks the same as zero.
        /// </summary>
        [XmlElement(ElementName = "gamesInSeason")]
        public int GamesInSeason;

        [XmlElement(ElementName = "winsInSeason")]
        public int WinsInSeason;

        [XmlElement(ElementName = "rewardSoft")]
        public int RewardSoft;

        [XmlElement(ElementName = "rewardHard")]
        public int RewardHard;
        
        [XmlElement(ElementName = "rewardWp")]
        public int RewardWp;

        /// <summary>
        /// Unwrapped list: each skipped division arrives as its own skippedDivisions element.
        /// </summary>
        [XmlElement(ElementName = "skippedDivisions")]
        public List<SkippedDivision> SkippedDivisions;

        [XmlElement("chestRewardMessage")]
        public ChestRewardMessage ChestRewardMessage;
    }
}
