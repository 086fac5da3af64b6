/*
 * Abstract base for gacha XML requests. It holds the container id, the obsolete happening id and a
 * preset type string.
 */
using System;
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha;
  
	public abstract class GachaMessage
	{
		[XmlElement("containerId")]
		public string ContainerId;

		[Obsolete]
		[XmlElement("happeningId")]
		public string HappeningId;

		[XmlElement("presetType")]
		public string PresetType;
	}
