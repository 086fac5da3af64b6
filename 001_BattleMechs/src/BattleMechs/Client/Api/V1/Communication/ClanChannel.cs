/*
 * Channel subtype naming one clan by a long id at tag 1; protobuf-net deserializes through the
 * parameterless constructor.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Communication
{
	[ProtoContract]
	public class ClanChannel : Channel
	{
		public ClanChannel()
		{
		}

		public ClanChannel(long clanId)
		{
			ClanId = clanId;
		}

		[ProtoMember(1)]
		public long ClanId { get; set; }
	}
}
