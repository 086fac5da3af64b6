/*
 * Protobuf response wrapping one required PlayerSupportInfo in field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Support
{
	[ProtoContract]
    public class GetPlayerSupportInfoResponse
    {
        [ProtoMember(1, IsRequired = true)]
        public PlayerSupportInfo Info { get; set; }
    }
}
