/*
 * Wrapper holding a list of GachaRewardMessage items, readable as XML and as MessagePack.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
  
namespace BattleMechs.Client.Message.Gacha;
  
	[XmlType("rewardItemsMessage")]
  [MessagePack.MessagePackObject(true)]
	public class RewardItemsMessage
	{
		[XmlElement("items")]
		public List<GachaRewardMessage> Items;
	}
