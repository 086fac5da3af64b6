/*
 * Protobuf-net contract without members; a deserialized instance exposes no values.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class ChangeClanOwnerResponse {}
}
