/*
 * Battle event with a base id and a player id, carried under BattleEvent's protobuf include tag
 * 106.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("flagStealingEndEvent")]
    public class FlagStealingEndEvent : BattleEvent
    {
        [ProtoMember(1)]
        public string baseId;
        
        [ProtoMember(2)]
        public string playerId;
    }
}
