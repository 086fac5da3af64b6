/*
 * Protobuf-net contract with no members, so it serializes to no fields.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Festival
{
	[ProtoContract]
	public class DonateFundsCommand {}
}
