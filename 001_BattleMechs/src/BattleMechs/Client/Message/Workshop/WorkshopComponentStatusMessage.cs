/*
 * Per-shard status: the amount available now and the id of the last pack. Both MessagePack and XML
 * map these fields.
 */
using MessagePack;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Workshop
{
	[MessagePackObject(true)]
	[XmlType("workshopComponentStatusMessage")]
	public class WorkshopComponentStatusMessage
	{
		[XmlElement("shardId")]
		public string ShardId;
		[XmlElement("availableAmount")]
		public int AvailableAmount;
		[XmlElement("lastPackId")]
		public string LastPackId;
	}
}
