using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// A pending move to another division: the division aimed at and the games left to play
	/// before the move is decided. Null on its holder when no move is pending.
	/// </summary>
	[ProtoContract]
	[XmlType("changeDivisionAction")]
	public class ChangeDivisionAction
	{
		[ProtoMember(1)]
		[XmlElement("targetDivision")]
		public DivisionInfo TargetDivision { get; set; }

		[ProtoMember(2)]
		[XmlElement("gamesToChange")]
		public int GamesToChange { get; set; }
	}
}
