/*
 * Protobuf request carrying only a required squad id string.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class LeaveSquadRequest
	{
		[ProtoMember(1, IsRequired = true)]
		public string SquadId { get; set; }
	}
}
