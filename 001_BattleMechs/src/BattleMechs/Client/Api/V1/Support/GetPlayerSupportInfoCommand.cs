/*
 * Empty protobuf message that carries no fields, only its type.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Support
{
	[ProtoContract]
    public class GetPlayerSupportInfoCommand {}
}
