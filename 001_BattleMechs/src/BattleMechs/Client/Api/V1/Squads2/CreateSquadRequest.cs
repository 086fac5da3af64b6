/*
 * Protobuf request holding one required int level in field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class CreateSquadRequest
	{
		[ProtoMember(1, IsRequired = true)]
		public int Level { get; set; }
	}
}
