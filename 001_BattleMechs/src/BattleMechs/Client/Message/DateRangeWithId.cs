/*
 * Pairs a string id with two long bounds, fromTime and toTime, numbered 1 to 3 for protobuf;
 * MessagePack keys them by field name.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("dateRangeWithId")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class DateRangeWithId
    {
        [ProtoMember(1)]
        public string id;
        [ProtoMember(2)]
        public long fromTime;
        [ProtoMember(3)]
        public long toTime;
    }
}
