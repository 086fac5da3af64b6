/*
 * Root element mechMessageList wrapping a list of MechMessage, written in XML as repeated mechs
 * elements without a wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using ProtoBuf;


namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlRoot("mechMessageList")]
	public class MechMessageList {
		[ProtoMember(1)]
		[XmlElement]
		public List<MechMessage> mechs;
	}
}
