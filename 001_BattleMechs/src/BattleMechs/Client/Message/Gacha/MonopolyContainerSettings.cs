/*
 * Board state for a gacha container: an int current position and a list of GachaRewardMessage lap
 * rewards.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Gacha.Reward;

namespace BattleMechs.Client.Message.Gacha;

  [MessagePack.MessagePackObject(true)]
	public class MonopolyContainerSettings
	{
		[XmlElement("currentPosition")]
		public int CurrentPosition;

		[XmlElement("lapRewards")] 
		public List<GachaRewardMessage> LapRewards;
	}
