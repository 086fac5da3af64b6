/*
 * Protobuf notification for a player joining a squad: tag 1 carries ResponsibleId, tag 2 the
 * squad's member identifiers.
 */
using System.Collections.Generic;
using BattleMechs.Common.V1.Communication;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads
{
    [ProtoContract]
    public class PlayerJoinedSquadEvent : INotification
    {
        [ProtoMember(1)]
        public string ResponsibleId { get; set; }

        [ProtoMember(2)]
        public List<string> SquadMemberIds { get; set; }
    }
}
