/*
 * Protobuf-net contract of nine fields, tags 1 to 9: five ints, three Price values each holding
 * soft and hard long amounts, and a ClanValidationSettings with a MaxLength per name property. The
 * tag numbers, not the order of declaration, fix the wire format, so renumbering one makes data
 * written under the other numbering read into the wrong property.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// Server-wide clan rules: level gates, sizes, prices and the limits on clan names.
	/// </summary>
	[ProtoContract]
	public class GetClanSettingsResponse
	{
		[ProtoMember(1)]
		public int MinClanParticipantLevel { get; set; }

		[ProtoMember(2)]
		public int CreateClanMinLevel { get; set; }

		[ProtoMember(3)]
		public int MaxClanParticipantsCount { get; set; }

		[ProtoMember(4)]
		public int PostmatchDetailsAvailableFrom { get; set; }

		[ProtoMember(5)]
		public int MinSearchStringLength { get; set; }

		[ProtoMember(6)]
		public Price CreateClanPrice { get; set; }

		[ProtoMember(7)]
		public Price ChangeNamePrice { get; set; }

		[ProtoMember(8)]
		public ClanValidationSettings Validation { get; set; }

		[ProtoMember(9)]
		public Price ChangeCountryPrice { get; set; }
	}
}
