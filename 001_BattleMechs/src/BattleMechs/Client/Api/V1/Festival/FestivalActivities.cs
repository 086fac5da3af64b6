/*
 * Protobuf wrapper with one optional field; it may stay null and be omitted.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Festival
{
    [ProtoContract]
    public class FestivalActivities
    {
        [ProtoMember(1, IsRequired = false)]
        public ExtendClanCapacityActivity ExtendClanCapacityActivity { get; set; }
    }
}
