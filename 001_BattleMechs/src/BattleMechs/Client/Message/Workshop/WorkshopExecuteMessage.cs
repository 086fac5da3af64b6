/*
 * Request that names a shard, an item and an optional nullable slot id. It is mapped only for XML.
 */
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Workshop
{
	[XmlType("workshopExecuteMessage")]
	public class WorkshopExecuteMessage
	{
		[XmlElement(ElementName="shardId")]
		public string ShardId;
		[XmlElement(ElementName="itemId")]
		public string ItemId;
		[XmlElement(ElementName="slotId")]
		public int? SlotId;
	}
}
