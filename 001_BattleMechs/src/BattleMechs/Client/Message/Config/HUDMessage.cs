/*
 * HUD settings split by value type into a boolean list and a string list. Each entry extends
 * HUDMessageParam.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Config;
  
	[XmlType("HUDMessage")]
  [MessagePack.MessagePackObject(true)]
	public class HUDMessage
	{
		[XmlElement("booleanConfig")]
		public Collection<HUDMessageParamBoolean> BooleanConfig;

		[XmlElement("stringConfig")]
		public Collection<HUDMessageParamString> StringConfig;
	}
