/*
 * A workshop component keyed by shard id, with shard type, the player level it opens at, a total
 * amount, total purchase prices, its items, a default pack id and a tier.
 */
using MessagePack;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace BattleMechs.Client.Message.Workshop
{
	[MessagePackObject(true)]
	[XmlType("workshopComponentMessage")]
	public class WorkshopComponentMessage
	{
		[XmlElement("shardId")]
		public string ShardId;
		[XmlElement("shardType")]
		public string ShardType;
		[XmlElement("availableFromPlayerLevel")]
		public int AvailableFromPlayerLevel;
		[XmlElement("totalAmount")]
		public int TotalAmount;
			
		/// <summary>
		/// A list of id-and-long pairs in which each entry is written as a repeated XML element.
		/// </summary>
		[XmlElement("totalPurchasePrices")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.IdWithLong> TotalPurchasePrices;
			
		/// <summary>
		/// The producible items of this component, each of type WorkshopComponentItemsMessage.
		/// </summary>
		[XmlElement("components")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage> Components;
		[XmlElement("defaultPackId")]
		public string DefaultPackId;
		[XmlElement("tier")]
		public int Tier;
	}
}
