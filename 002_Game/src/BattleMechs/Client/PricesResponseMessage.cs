/*
 * A list of int-to-int price pairs read from XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client
{
	[XmlTypeAttribute(TypeName = "pricesResponseMessage")]
	[Serializable]
	public class PricesResponseMessage
	{
		/// <summary>
		/// XmlArray and XmlArrayItem wrap the list in one prices element, with one entry child per
		/// IntToInt.
		/// </summary>
		[XmlArray("prices")]
		[XmlArrayItem("entry")]
        public List<IntToInt> prices;
	}
}
