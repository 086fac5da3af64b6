/*
 * Protobuf notification for a squad entering matchmaking, carrying only ResponsibleId under tag 1.
 */
using BattleMechs.Common.V1.Communication;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads
{
    [ProtoContract]
    public class SquadJoinedMatchMakingEvent : INotification
    {
        [ProtoMember(1)]
        public string ResponsibleId { get; set; }
    }
}
