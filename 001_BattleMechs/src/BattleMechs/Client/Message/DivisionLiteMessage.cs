/*
 * Identifies a division by league name and number, with lowercase XML names and MessagePack
 * member-name keys.
 */
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [XmlType("divisionLiteMessage")]
    [MessagePackObject(true)]
    public class DivisionLiteMessage
    {
        [XmlElement("league")]
        public string League;

        [XmlElement("number")]
        public int Number;
    }
}
