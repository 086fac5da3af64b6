/*
 * Protobuf contract with two int capacity values and a Money price; field numbers 1 to 3 identify
 * the values on the wire.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Festival
{
    [ProtoContract]
    public class ExtendClanCapacityActivity
    {
        [ProtoMember(1)]
        public int CurrentCapacity { get; set; }

        [ProtoMember(2)]
        public int NextCapacity { get; set; }

        [ProtoMember(3)]
        public Money Price { get; set; }
    }
}
