using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	/// <summary>
	/// A squad's state. Slot 0 is the leader's. InGame is set while the squad plays a match, and
	/// MillisSinceMatchingStart while it waits in matchmaking.
	/// </summary>
	[ProtoContract]
	public class Squad
	{
		[ProtoMember(1)]
		public List<Slot> Slots { get; set; }

		[ProtoMember(2, IsRequired = false)]
		public Matchmaking2.GameRoomInfo InGame { get; set; }

		[ProtoMember(3, IsRequired = false)]
		public long? MillisSinceMatchingStart { get; set; }

		/// <summary>
		/// One place in the squad, held by a member or by an invite; the subtype tells which.
		/// </summary>
		[ProtoContract]
		[ProtoInclude(2, typeof(OnlineMember))]
		[ProtoInclude(3, typeof(OfflineMember))]
		[ProtoInclude(4, typeof(PendingInvite))]
		[ProtoInclude(5, typeof(ExpiredInvite))]
		[ProtoInclude(6, typeof(RejectedInvite))]
		public abstract class Slot
		{
			[ProtoMember(1, IsRequired = true)]
			public string PlayerId { get; set; }
		}

		[ProtoContract]
		public class OnlineMember : Slot
		{
			/// <summary>
			/// True while this member is in a match.
			/// </summary>
			[ProtoMember(1)]
			public bool InGame { get; set; }
		}

		[ProtoContract]
		public class OfflineMember : Slot
		{
			[ProtoMember(1)]
			public bool InGame { get; set; }
		}

		[ProtoContract]
		public class PendingInvite : Slot
		{
		}

		[ProtoContract]
		public class ExpiredInvite : Slot
		{
		}

		[ProtoContract]
		public class RejectedInvite : Slot
		{
			/// <summary>
			/// Why the invite was rejected; null when no reason was given.
			/// </summary>
			[ProtoMember(1)]
			public InviteRejectionReason Reason { get; set; }
		}
	}
}
