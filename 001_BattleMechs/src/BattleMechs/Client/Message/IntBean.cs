using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Wraps a single int as protobuf field 1 and an XML root "intBean".
    /// </summary>
    [ProtoContract]
	[XmlRoot("intBean")]
	public class IntBean
	{
		[ProtoMember(1)]
		public int value;
	}
}
