/*
 * Marked for protobuf-net but memberless, so instances carry no data.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Notifications
{
	[ProtoContract]
	public class SquadMemberKicked {}
}
