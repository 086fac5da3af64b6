/*
 * Identifies the participant to remove by a string id, protobuf field 1.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class RemoveParticipantFromClanCommand
	{
		[ProtoMember(1)]
		public string ParticipantId { get; set; }
	}
}
