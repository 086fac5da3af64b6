using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// Why a duel invite was declined; the concrete reason travels through the ProtoInclude.
	/// </summary>
	[ProtoContract]
	[ProtoInclude(1, typeof(IncompatibleVersionInviteRejectionReason))]
	public abstract class InviteRejectionReason {}
}
