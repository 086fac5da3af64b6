/*
 * Gacha reward that adds a GachaRewardStatus status, an ItemRarity rarity and a main reward flag
 * to CommonRewardMessage.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha.Reward;
  
	[XmlType("gachaRewardMessage")]
  [MessagePack.MessagePackObject(true)]
	public class GachaRewardMessage : CommonRewardMessage
	{
		[XmlElement("status")]
		public string Status;

		[XmlElement("rarity")]
		public string Rarity;

		[XmlElement("isMainReward")]
		public bool IsMainReward;
	}
