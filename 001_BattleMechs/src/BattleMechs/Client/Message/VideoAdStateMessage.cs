/*
 * Holds video ad state: upgrade, regular chest boost and workshop boost minutes, an availability
 * flag and battles left. Explicit lowerCamel XML element names are set, MessagePack keys members
 * by field name, and there is no protobuf contract.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [MessagePackObject(keyAsPropertyName: true)]
    [XmlType("videoAdStateMessage")]
    public class VideoAdStateMessage
    {
        [XmlElement(ElementName = "upgradeMinutes")]
        public int UpgradeMinutes;
        
        [XmlElement(ElementName = "regularChestBoostMinutes")]
        public int RegularChestBoostMinutes;

        [XmlElement(ElementName = "workshopBoostMinutes")]
        public int WorkshopBoostMinutes;
        
        [XmlElement(ElementName = "available")]
        public bool Available;
        
        [XmlElement(ElementName = "battlesLeft")]
        public int BattlesLeft;
    }
}
