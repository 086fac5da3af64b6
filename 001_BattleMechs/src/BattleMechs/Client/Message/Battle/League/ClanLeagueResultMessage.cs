/*
 * XML-only clan league outcome: clan id, division transition and ChangeDivisionAction. With no
 * XmlRoot, XmlSerializer uses the class name as the root element name.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Api.V1.Leagues;

namespace BattleMechs.Client.Message.battle.League
{
    public class ClanLeagueResultMessage
    {
        [XmlElement("clanId")]
        public long ClanId;
        
        [XmlElement(ElementName = "transition")]
        public TransitionMessage Transition;

        [XmlElement(ElementName = "changeDivision")]
        public ChangeDivisionAction ChangeDivision;
    }
}
