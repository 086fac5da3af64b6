/*
 * Same shape as the int wrapper but with a 64-bit value, as protobuf field 1 and XML type
 * beanWithLong.
 */
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[XmlType("beanWithLong")]
	public class BeanWithLong : AbstractMessage
	{
		[ProtoMember(1)]
		public long value;

		public BeanWithLong()
		{
		}

		public BeanWithLong(long value)
			: this()
		{
			this.value = value;
		}
	}
}
