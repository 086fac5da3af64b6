/*
 * Color as four int channels, r, g, b and a, readable as XML and as MessagePack. No range is
 * enforced here.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Config;

	[XmlType("itemColor")]
  [MessagePack.MessagePackObject(true)]
	public class ItemColor
	{
		[XmlElement("r")]
		public int R;

		[XmlElement("g")]
		public int G;

		[XmlElement("b")]
		public int B;

		[XmlElement("a")]
		public int A;
	}
