/*
 * Command contract with no members, so protobuf-net writes nothing for it.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Communication
{
	[ProtoContract]
	public class PublishClanChatMessageCommand {}
}
