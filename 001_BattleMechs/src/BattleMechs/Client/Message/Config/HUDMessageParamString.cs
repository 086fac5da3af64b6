/*
 * HUD parameter whose value element holds a string. It uses the same element name as the boolean
 * variant.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Config;
  
	[XmlType("HUDMessageParamString")]
  [MessagePack.MessagePackObject(true)]
	public class HUDMessageParamString : HUDMessageParam
	{
		[XmlElement("value")]
		public string Value;
  }
