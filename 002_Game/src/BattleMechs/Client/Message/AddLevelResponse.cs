/*
 * Response whose only field is a level, read from an addLevelResponse XML root.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlRootAttribute("addLevelResponse")]
	[Serializable]
	public class AddLevelResponse {
		public int level;
	}
}
