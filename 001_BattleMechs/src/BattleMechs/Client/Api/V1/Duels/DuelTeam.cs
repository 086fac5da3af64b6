using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	/// <summary>
	/// One side of a duel: its places in order, the first one its leader's.
	/// </summary>
	[ProtoContract]
	public class DuelTeam
	{
		[ProtoMember(1)]
		public System.Collections.Generic.List<Slot> Slots { get; set; }

		/// <summary>
		/// Set by the team's leader (SetDuelTeamReadyRequest): the team waits for the battle.
		/// </summary>
		[ProtoMember(2)]
		public bool Ready { get; set; }

		/// <summary>
		/// A place in a duel team. The concrete type is the state of the place and travels
		/// through the ProtoIncludes, numbered past PlayerId's 1 as the squad slots' are.
		/// </summary>
		[ProtoContract]
		[ProtoInclude(2, typeof(OnlineMember))]
		[ProtoInclude(3, typeof(OfflineMember))]
		[ProtoInclude(4, typeof(PendingInvite))]
		[ProtoInclude(5, typeof(ExpiredInvite))]
		[ProtoInclude(6, typeof(RejectedInvite))]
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
