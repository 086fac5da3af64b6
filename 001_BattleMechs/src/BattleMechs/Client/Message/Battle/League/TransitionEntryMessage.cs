/*
 * One side of a league transition: a DivisionInfo and an integer score, read from the division and
 * scores elements.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Api.V1.Leagues;

namespace BattleMechs.Client.Message.battle.League
{
    [XmlRoot("transitionEntryMessage")]
    public class TransitionEntryMessage
    {
        [XmlElement(ElementName = "division")]
        public DivisionInfo Division;
        [XmlElement(ElementName = "scores")]
        public int Scores;
    }
}
