/*
 * A conversion from a source shard amount to a target shard amount, with a duration in seconds,
 * purchase prices and a slot id. It is mapped only for XML.
 */
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Workshop
{
	[XmlType("workshopConversionMessage")]
	public class WorkshopConversionMessage 
	{
		[XmlElement(ElementName="sourceShardId")]
		public string SourceShardId;
		[XmlElement("sourceShardAmount")]
		public int SourceShardAmount;
		[XmlElement(ElementName="targetShardId")]
		public string TargetShardId;
		[XmlElement("targetShardAmount")]
		public int TargetShardAmount;
		[XmlElement("durationSec")]
		public long DurationSec;
			
		[XmlElement("purchasePrice")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.IdWithLong> PurchasePrice;
		/// <summary>
		/// Nullable, so the slot can be left unset and is not sent as zero.
		/// </summary>
		[XmlElement("slotId")]
		public int? SlotId;
	}
}
