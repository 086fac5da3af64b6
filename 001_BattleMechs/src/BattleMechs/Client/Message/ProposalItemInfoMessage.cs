/*
 * Describes an offered item: its UpgradeType, hangar slot, rarity, and type, level and rank for a
 * mech, equipment or module. It registers RewardItemMessage as protobuf subtype 100.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [ProtoInclude(100, typeof(RewardItemMessage))]
    [MessagePackObject(keyAsPropertyName: true)]
    public class ProposalItemInfoMessage
    {
        [ProtoMember(1)] public UpgradeType itemType;
        [ProtoMember(2)] public int hangarSlot;
        [ProtoMember(3)] public string mechType;
        [ProtoMember(4)] public int mechLevel;
        [ProtoMember(5)] public string equipmentType;
        [ProtoMember(6)] public int equipmentLevel;
        [ProtoMember(7)]
        [XmlElement("rarity")]
        public string Rarity;
        [ProtoMember(8)] public int mechRank;
        [ProtoMember(9)] public int equipmentRank;
        
        [ProtoMember(10)]
        [XmlElement("moduleType")]
        public string ModuleType;
        
        [ProtoMember(11)]
        [XmlElement("moduleLevel")]
        public int ModuleLevel;
        [ProtoMember(12)]
        [XmlElement("moduleRank")]
        public int ModuleRank;
    }
}
