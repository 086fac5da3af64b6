/*
 * Wrapper around a list of RareItemsDropMessage entries. XmlRoot lets it serve as the top element
 * of an XML document.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
  
namespace BattleMechs.Client.Message.Gacha;
  
	[XmlRoot("allRareDropMessage")]
	[ProtoContract]
  [MessagePack.MessagePackObject(true)]
	public class AllRareDropMessage
	{
		[XmlElement("list")]
		public List<RareItemsDropMessage> List;
  }
