/*
 * Empty protobuf-net contract; an instance writes no field data at all.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api
{
	[ProtoContract]
	public class StringListProperty {}
}
