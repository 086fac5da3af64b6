/*
 * An identity given by type and id strings, with both the XML root and type named identity. The
 * parameterless constructor lets XmlSerializer create it.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "identity")]
	[XmlRootAttribute("identity")]
	[Serializable]
	public class Identity
	{
		public String identityType;
		public String identityId;
		
		public Identity() {}
		
		public Identity(string type, string id)
		{
			this.identityType = type;
			this.identityId = id;
		}
	}
}
