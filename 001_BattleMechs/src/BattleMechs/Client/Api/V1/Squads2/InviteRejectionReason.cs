/*
 * Abstract protobuf base whose one listed subtype, under tag 1, is
 * IncompatibleVersionInviteRejectionReason.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	[ProtoInclude(1, typeof(IncompatibleVersionInviteRejectionReason))]
	public abstract class InviteRejectionReason {}
}
