/*
 * Message wrapping one int value as protobuf field 1, serialized to XML under the type name
 * beanWithInt.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[XmlType("beanWithInt")]
	public class BeanWithInt : AbstractMessage
	{
		[ProtoMember(1)]
		public int value;

		public BeanWithInt()
		{
		}

		public BeanWithInt(int value)
			: this()
		{
			this.value = value;
		}
	}
}
