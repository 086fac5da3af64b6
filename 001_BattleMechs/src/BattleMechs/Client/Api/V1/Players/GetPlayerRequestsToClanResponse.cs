/*
 * Carries a list of PlayerRequestToClan entries as repeated protobuf field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	[ProtoContract]
	public class GetPlayerRequestsToClanResponse
	{
		[ProtoMember(1)]
		public System.Collections.Generic.List<PlayerRequestToClan> Requests { get; set; }
	}
}
