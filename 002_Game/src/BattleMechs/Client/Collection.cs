/*
 * A List<T> with the XML type name collection, whose public parameterless constructor lets
 * XmlSerializer create it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client
{
	[XmlTypeAttribute(TypeName = "collection")]
	public class Collection<T> : List<T>
	{
		public Collection() {}
	}
}
