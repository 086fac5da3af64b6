/*
 * Response whose only field is the current count, read from an addSlotResponse XML root.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlRootAttribute("addSlotResponse")]
	[Serializable]
	public class AddSlotResponse {
		public int currentCount;
	}
}
