/*
 * Holds one int, MaxLength, as protobuf field 1; ClanValidationSettings uses it twice.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class ClanPropertyValidationSettings
	{
		[ProtoMember(1)]
		public int MaxLength { get; set; }
	}
}
