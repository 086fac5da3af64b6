using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	/// <summary>
	/// The profiles of the given players; the answer is a Clans.GetPlayersResponse.
	/// </summary>
	[ProtoContract]
	public class GetPlayerInfoRequest
	{
		[ProtoMember(1)]
		public List<string> PlayerIds { get; set; }
	}
}
