/*
 * Contract without properties; protobuf-net has nothing to write for it.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Inbox
{
	[ProtoContract]
	public class RemoveCommand {}
}
