using BattleMechs.Client.Api;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// Only the properties that are specified change; a null or unspecified one keeps its value.
	/// </summary>
	[ProtoContract]
	public class ChangeClanPropertiesCommand
	{
		[ProtoMember(1)]
		public StringProperty NewName { get; set; }

		[ProtoMember(2)]
		public StringProperty NewAbbreviation { get; set; }

		[ProtoMember(3)]
		public IntProperty NewCandidateMinimalRating { get; set; }

		[ProtoMember(4)]
		public string CountryFlag { get; set; }

		[ProtoMember(5)]
		public StringProperty NewSlogan { get; set; }
	}
}
