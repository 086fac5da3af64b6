/*
 * One producible item of a workshop component: the level it opens at, the amount, the duration,
 * its availability and two price lists.
 */
using MessagePack;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace BattleMechs.Client.Message.Workshop
{
	[MessagePackObject(true)]
	[XmlType("workshopComponentItemsMessage")]
	public class WorkshopComponentItemsMessage
	{
		[XmlElement("itemId")]
		public string ItemId;
		[XmlElement("availableFromLevel")]
		public int AvailableFromLevel;
		[XmlElement("amount")]
		public int Amount;
			
		/// <summary>
		/// Price and BuyPrice are separate lists of id-and-long pairs. Each entry appears as its
		/// own repeated XML element.
		/// </summary>
		[XmlElement("price")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.IdWithLong> Price;
			
		[XmlElement("buyPrice")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.IdWithLong> BuyPrice;
		[XmlElement("duration")]
		public long Duration;
		[XmlElement("available")]
		public bool Available;
	}
}
