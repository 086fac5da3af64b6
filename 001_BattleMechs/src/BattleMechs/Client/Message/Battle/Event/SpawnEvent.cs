/*
 * Battle event with player, mech and team ids, tagged 1 to 3, carried under BattleEvent's include
 * tag 112.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("spawnEvent")]
    public class SpawnEvent : BattleEvent
    {
        [ProtoMember(1)]
        public string playerId;
        
        [ProtoMember(2)]
        public string mechId;
        
        [ProtoMember(3)]
        public string teamId;
    }
}
