/*
 * Request to buy missing shards, carrying a shard id and a list of purchase prices. It is mapped
 * only for XML.
 */
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Workshop
{
	[XmlType("workshopPurchaseMissedShardsMessage")]
	public class WorkshopPurchaseMissedShardsMessage 
	{
			
		[XmlElement(ElementName="purchasePrice")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.IdWithLong> PurchasePrice;
		[XmlElement(ElementName="shardId")]
		public string ShardId;
	}
}
