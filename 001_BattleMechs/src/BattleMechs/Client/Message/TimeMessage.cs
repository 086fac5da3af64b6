/*
 * Holds a single long named millis as protobuf field 1, with timeMessage as its XML root name.
 */
using System.Xml.Serialization;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlRoot("timeMessage")]
    [MessagePackObject(true)]
    public class TimeMessage
    {
        [ProtoMember(1)]
        public long millis;
    }
}
