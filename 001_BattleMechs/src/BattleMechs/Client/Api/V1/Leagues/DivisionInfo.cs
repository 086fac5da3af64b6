using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// One division of a league ladder: the league's name, the division's number in it and the
	/// score range it spans. XML names are camelCase, as in the league result messages.
	/// </summary>
	[ProtoContract]
	[XmlType("divisionInfo")]
	public class DivisionInfo
	{
		[ProtoMember(1)]
		[XmlElement("league")]
		public string League { get; set; }

		[ProtoMember(2)]
		[XmlElement("number")]
		public int Number { get; set; }

		[ProtoMember(3)]
		[XmlElement("scoresStart")]
		public int ScoresStart { get; set; }

		[ProtoMember(4)]
		[XmlElement("scoresEnd")]
		public int ScoresEnd { get; set; }
	}
}
