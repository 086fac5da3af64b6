/*
 * Carries a collection of DronInfoMessage entries as protobuf field 1 and as drons XML elements.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("allDronsInfoMessage")]
    public class AllDronsInfoMessage : AbstractMessage
    {
        [ProtoMember(1)]
        [XmlElement]
        public Collection<DronInfoMessage> drons;
    }
}
