/*
 * Battle event with a base id and a player id, carried under BattleEvent's protobuf include tag
 * 107.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("flagStealingStartEvent")]
    public class FlagStealingStartEvent : BattleEvent
    {
        [ProtoMember(1)]
        public string baseId;
        
        [ProtoMember(2)]
        public string playerId;
    }
}
