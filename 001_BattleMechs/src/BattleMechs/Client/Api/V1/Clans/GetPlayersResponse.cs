using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// Players may be null or empty when nothing matched.
	/// </summary>
	[ProtoContract]
	public class GetPlayersResponse
	{
		[ProtoMember(1)]
		public List<PlayerProfile> Players { get; set; }
	}
}
