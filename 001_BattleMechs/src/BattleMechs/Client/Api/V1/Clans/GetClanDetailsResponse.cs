/*
 * Wraps a single ClanWithParticipants value as protobuf field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class GetClanDetailsResponse
	{
		[ProtoMember(1)]
		public ClanWithParticipants Clan { get; set; }
	}
}
