/*
 * Battle event that names one player by playerId, carried under BattleEvent's protobuf include tag
 * 102.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("criticalDamageEvent")]
    public class CriticalDamageEvent : BattleEvent
    {
        [ProtoMember(1)]
        public string playerId;
    }
}
