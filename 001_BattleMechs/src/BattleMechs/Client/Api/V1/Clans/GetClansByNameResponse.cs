/*
 * Holds a List of Clan values under repeated protobuf field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class GetClansByNameResponse
	{
		[ProtoMember(1)]
		public List<Clan> Clans { get; set; }
	}
}
