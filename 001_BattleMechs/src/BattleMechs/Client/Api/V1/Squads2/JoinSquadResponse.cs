/*
 * Protobuf response carrying the required Squad state in field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class JoinSquadResponse
	{
		[ProtoMember(1, IsRequired = true)]
		public Squad State { get; set; }
	}
}
