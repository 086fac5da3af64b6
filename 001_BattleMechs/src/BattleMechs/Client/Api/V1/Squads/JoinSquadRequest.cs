/*
 * Protobuf request carrying only the identifier of the squad to join.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads
{
    [ProtoContract]
    public class JoinSquadRequest
    {
        [ProtoMember(1)]
        public string SquadId { get; set; }
    }
}
