/*
 * Protobuf message carrying one required squad id in field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class SquadChanged
	{
		[ProtoMember(1, IsRequired = true)]
		public string SquadId { get; set; }
	}
}
