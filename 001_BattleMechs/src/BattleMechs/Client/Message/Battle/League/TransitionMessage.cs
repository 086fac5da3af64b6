/*
 * Pairs the from and to entries of a league transition. Either entry stays null if its element is
 * absent.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.battle.League
{
    [XmlRoot("transitionMessage")]
    public class TransitionMessage
    {
        [XmlElement(ElementName = "from")]
        public TransitionEntryMessage From;
        [XmlElement(ElementName = "to")]
        public TransitionEntryMessage To;
    }
}
