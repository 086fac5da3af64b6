/*
 * Price table as integer pairs. In XML the list sits under a prices element, with each pair
 * written as an entry element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using ProtoBuf;


namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlType("pricesResponseMessage")]
	public class PricesResponseMessage {
		[ProtoMember(1)]
		[XmlArray("prices")]
		[XmlArrayItem("entry")]
        public List<IntToInt> prices;
	}
}
