using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	[ProtoContract]
	public class DuelTeam
	{
		/// <summary>
		/// A place in a duel team. The concrete type is the state of the place and travels
		/// through the ProtoIncludes.
		/// </summary>
		[ProtoContract]
		[ProtoInclude(1, typeof(ExpiredInvite))]
		[ProtoInclude(2, typeof(OnlineMember))]
		[ProtoInclude(3, typeof(OfflineMember))]
		[ProtoInclude(4, typeof(PendingInvite))]
		[ProtoInclude(5, typeof(RejectedInvite))]
		public abstract class Slot
		{
			[ProtoMember(1)]
			public string PlayerId { get; set; }
		}

		[ProtoContract]
		public class ExpiredInvite : Slot {}

		[ProtoContract]
		public class OnlineMember : Slot {}

		[ProtoContract]
		public class OfflineMember : Slot {}

		[ProtoContract]
		public class PendingInvite : Slot {}

		[ProtoContract]
		public class RejectedInvite : Slot {}
	}
}
