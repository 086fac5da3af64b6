/*
 * The state of one workshop slot: the item and shard in it, the level it opens at, start and ready
 * times, the amount, skip prices, the last ordered item and the source shard.
 */
using MessagePack;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace BattleMechs.Client.Message.Workshop
{
	[MessagePackObject(true)]
	[XmlType("workshopSlotStatusMessage")]
	public class WorkshopSlotStatusMessage
	{
		[XmlElement("slotId")]
		public int SlotId;
		[XmlElement("itemId")]
		public string ItemId;
		[XmlElement("availableFromLevel")]
		public int AvailableFromLevel;
		[XmlElement("shardId")]
		public string ShardId;
		/// <summary>
		/// ReadyTime and StartTime are longs.
		/// </summary>
		[XmlElement("readyTime")]
		public long ReadyTime;
		[XmlElement("amount")]
		public int Amount;
			
		/// <summary>
		/// Each skip price appears as a repeated skipPrices element.
		/// </summary>
		[XmlElement("skipPrices")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.IdWithLong> SkipPrices;
		[XmlElement("lastOrderedItemId")]
		public string LastOrderedItemId;
		[XmlElement("sourceShardId")]
		public string SourceShardId;
		[XmlElement("sourceShardAmount")]
		public int SourceShardAmount;
		[XmlElement("startTime")]
		public long StartTime;
	}
}
