/*
 * HUD parameter whose value element holds a bool.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Config;
  
	[XmlType("HUDMessageParamBoolean")]
  [MessagePack.MessagePackObject(true)]
	public class HUDMessageParamBoolean : HUDMessageParam
	{
		[XmlElement("value")]
		public bool Value;
  }
