/*
 * Protobuf response whose Squad state is optional, so it may be null.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class GetSquadResponse
	{
		[ProtoMember(1, IsRequired = false)]
		public Squad State { get; set; }
	}
}
