/*
 * Protobuf response returning the squad id and its Squad state, both required.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class CreateSquadResponse
	{
		[ProtoMember(1, IsRequired = true)]
		public string SquadId { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public Squad State { get; set; }
	}
}
