/*
 * Battle event subtype, carried under BattleEvent's protobuf include tag 100, that holds a millis
 * value.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("battleAbortedEvent")]
    public class BattleAbortedEvent : BattleEvent
    {
        [ProtoMember(1)]
        public long millis;
    }
}
