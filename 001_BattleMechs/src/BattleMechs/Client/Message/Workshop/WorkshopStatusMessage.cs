/*
 * Workshop summary with a count ready to collect and the ready time of the next production.
 */
using MessagePack;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Workshop
{
	[MessagePackObject(true)]
	[XmlType("workshopStatusMessage")]
	public class WorkshopStatusMessage
	{
		[XmlElement(ElementName="readyToCollect")]
		public int ReadyToCollect;
		[XmlElement(ElementName="nextProductionReadyTime")]
		public long NextProductionReadyTime;
	}
}
