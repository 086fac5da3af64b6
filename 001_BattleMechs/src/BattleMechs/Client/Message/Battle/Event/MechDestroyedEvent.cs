/*
 * Battle event under include tag 110. playerId is tag 1 and destructorPlayerId is tag 2, the
 * reverse of MechDamageEvent.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("mechDestroyedEvent")]
    public class MechDestroyedEvent : BattleEvent
    {
        [ProtoMember(1)]
        public string playerId;
        
        [ProtoMember(2)]
        public string destructorPlayerId;
    }
}
