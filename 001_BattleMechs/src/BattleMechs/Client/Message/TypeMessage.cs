/*
 * Adds hard and soft prices, a minimum player level and a display level to BeanWithId, and
 * registers MechTypeMessage and TypeWithMechLevelMessage as protobuf subtypes 100 and 101.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("typeMessage")]
    [ProtoInclude(100, typeof(MechTypeMessage))]
    [ProtoInclude(101, typeof(TypeWithMechLevelMessage))]
    public class TypeMessage : BeanWithId
    {
        [ProtoMember(1)]
        public int hardPrice;
        [ProtoMember(2)]
        public int softPrice;
        [ProtoMember(3)]
        public int minPlayerLevel;
        [ProtoMember(4)]
        public int displayLevel;
    }
}
