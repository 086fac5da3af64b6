/*
 * Battle event for the end of a battle: result, finish kind, and own and foreign team scores,
 * tagged 1 to 4 inside the subtype's own protobuf message (include tag 101).
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("battleFinishedEvent")]
    public class BattleFinishedEvent : BattleEvent
    {
        [ProtoMember(1)]
        public BattleResult result;
        
        [ProtoMember(2)]
        public FinishType finishType;
        
        [ProtoMember(3)]
        public int ownTeamScore;
        
        [ProtoMember(4)]
        public int foreignTeamScore;
    }
}
