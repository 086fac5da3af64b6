/*
 * Describes a rewarded mech by type, level and rank, with equipment and module slot pairs and a
 * skin, as protobuf fields 1 to 6.
 */
using MessagePack;
using ProtoBuf;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("mechRewardMessage")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class MechRewardMessage
    {
        [ProtoMember(1)] public string mechType;
        [ProtoMember(2)] public int mechLevel;
        [ProtoMember(3)] public int mechRank;
        /// <summary>
        /// XML writes this list as one equipment element holding an entry element per item.
        /// </summary>
        [ProtoMember(4)] [XmlArray("equipment")] [XmlArrayItem("entry")] public List<SlotsKeyValuePair> equipment;

        /// <summary>
        /// The capitalized fields get explicit XML names so the wire names stay lowerCamel like the
        /// other fields.
        /// </summary>
        [ProtoMember(5)]
        [XmlElement("skin")]
        public string Skin;

        [ProtoMember(6)]
        [XmlArray("modules")]
        public List<SlotsKeyValuePair> Modules;
    }
}
