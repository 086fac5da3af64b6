/*
 * XML-only pair of a currency string and a multiplier. When the message is nested inside Reward,
 * Reward's element name is used in place of this root name.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Battle
{
    [XmlRoot("festivalMultipplierMessage")]
    public class FestivalMultiplierMessage
    {
        [XmlElement("currency")]
        public string Currency;

        [XmlElement("multiplier")]
        public double Multiplier;
    }
}
