/*
 * Holds a link and a style key. analyticsKey has no ProtoMember, so protobuf leaves it out, while
 * MessagePack and XML carry it.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message
{
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("externalLinks")]
	public class ExternalLinks 
	{
		[ProtoMember(1)]
		public string link;
		
		[ProtoMember(2)]
		public string styleKey;
		
		public string analyticsKey;
	}
}
