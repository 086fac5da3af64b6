using System;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Notifications
{
	/// <summary>
	/// An invite into a squad on the given master server. ResponsibleId is the inviter; the
	/// invite lapses at ActualTo. ClientVersion and Store are the inviter's build, which the invitee
	/// checks before showing it.
	/// </summary>
	[ProtoContract]
	public class SquadInviteReceived : INotification
	{
		[ProtoMember(1)]
		public string SquadId { get; set; }

		[ProtoMember(2)]
		public string InviteId { get; set; }

		[ProtoMember(3)]
		public string ResponsibleId { get; set; }

		[ProtoMember(4)]
		public string MasterServerAddress { get; set; }

		[ProtoMember(5)]
		public int MasterServerPort { get; set; }

		[ProtoMember(6)]
		public DateTime ActualTo { get; set; }

		[ProtoMember(7)]
		public string ClientVersion { get; set; }

		[ProtoMember(8)]
		public string Store { get; set; }
	}
}
