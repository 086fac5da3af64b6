/*
 * Pairs the inherited id with a string value. Unlike IdWithDouble, it has no MessagePack
 * attribute.
 */
using ProtoBuf;
using System.Xml.Serialization;
using MessagePack;
namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[XmlType("idWithString")]
	public class IdWithString : BeanWithId
	{
		[ProtoMember(1)]
		public string value;
	}
}
