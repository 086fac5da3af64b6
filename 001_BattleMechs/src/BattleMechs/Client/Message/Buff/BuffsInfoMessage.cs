/*
 * XML reply that pairs the shop's BuffInfo list with the player's own buff state from
 * PlayerBuffInfoMessage.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Buff;
  
	[XmlType("buffsInfoMessage")]
	public class BuffsInfoMessage
	{
		[XmlElement("buffsInShop")]
		public Collection<BuffInfo> BuffInfos;

		[XmlElement("playerBuffs")]
		public PlayerBuffInfoMessage PlayerBuffs;

	}
