/*
 * Adds a double value, under protobuf tag 1, to the id inherited from BeanWithId.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message
{
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("idWithDouble")]
	public class IdWithDouble : BeanWithId
	{
		[ProtoMember(1)]
		public double value;
	}
}
