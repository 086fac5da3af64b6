/*
 * Holds a public field, not a property, listing PlayerViewMessage values as protobuf tag 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	[ProtoContract]
	public class ViewInfoResponse
	{
		[ProtoMember(1)]
		public List<BattleMechs.Client.Message.PlayerViewMessage> profiles;
	}
}
