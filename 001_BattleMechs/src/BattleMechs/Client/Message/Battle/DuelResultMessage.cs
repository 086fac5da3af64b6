/*
 * XML-only duel result: a completion flag, per-player score lines, the receiver's own score and
 * per-team scores, with no protobuf contract.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Battle
{
    [XmlRoot("duelResultMessage")]
    public class DuelResultMessage
    {
        public bool complete;

        [XmlElement()]
        public Collection<ScoreLineMessage> scores;

        public int ownScores;
        
        [XmlElement(ElementName = "teamScores")]
        public int[] TeamScores;
    }
}
