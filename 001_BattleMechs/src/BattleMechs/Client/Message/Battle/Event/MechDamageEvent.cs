/*
 * Battle event with two player ids and a total damage figure, under include tag 109. Tag 1 here is
 * destructorPlayerId, the reverse of MechDestroyedEvent.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("mechDamageEvent")]
    public class MechDamageEvent : BattleEvent
    {
        [ProtoMember(1)]
        public string destructorPlayerId;
        
        [ProtoMember(2)]
        public string playerId;
        
        [ProtoMember(3)]
        public int totalDamage;
    }
}
