/*
 * Same two fields as CancelJoinToClanRequestCommand: long ClanId at tag 1, string Source at tag 2.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class CreateJoinToClanRequestCommand
	{
		[ProtoMember(1)]
		public long ClanId { get; set; }

		[ProtoMember(2)]
		public string Source { get; set; }
	}
}
