/*
 * Gives Name (tag 1) and Abbreviation (tag 2) each their own ClanPropertyValidationSettings, so
 * each has a separate MaxLength.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class ClanValidationSettings
	{
		[ProtoMember(1)]
		public ClanPropertyValidationSettings Name { get; set; }

		[ProtoMember(2)]
		public ClanPropertyValidationSettings Abbreviation { get; set; }
	}
}
