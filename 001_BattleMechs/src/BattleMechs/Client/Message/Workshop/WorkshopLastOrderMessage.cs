/*
 * One recent order, given only as a component id, for MessagePack and XML.
 */
using MessagePack;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Workshop
{
	[MessagePackObject(true)]
	[XmlType("workshopLastOrderMessage")]
	public class WorkshopLastOrderMessage
	{
		[XmlElement(ElementName="componentId")]
		public string ComponentId;
	}
}
