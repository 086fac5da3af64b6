/*
 * Channel subtype naming one duel by a string id at tag 1; the parameterless constructor serves
 * protobuf-net deserializing.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Communication
{
	[ProtoContract]
	public class DuelChannel : Channel
	{
		public DuelChannel()
		{
		}

		public DuelChannel(string duelId)
		{
			DuelId = duelId;
		}

		[ProtoMember(1)]
		public string DuelId { get; set; }
	}
}
