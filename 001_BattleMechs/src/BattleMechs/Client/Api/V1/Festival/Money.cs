/*
 * Protobuf pair of a currency string and a long amount, fields 1 and 2.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Festival
{
    [ProtoContract]
    public class Money
    {
        [ProtoMember(1)]
        public string Currency { get; set; }

        [ProtoMember(2)]
        public long Amount { get; set; }
    }
}
