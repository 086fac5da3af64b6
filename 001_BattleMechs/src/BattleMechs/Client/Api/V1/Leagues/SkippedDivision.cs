using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// A division passed over in one league result. No caller reads its contents, so it holds
	/// none; XML and protobuf readers skip what the server puts in it.
	/// </summary>
	[ProtoContract]
	[XmlType("skippedDivision")]
	public class SkippedDivision
	{
	}
}
