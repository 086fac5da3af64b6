/*
 * One honor milestone: a reward type tied to an honor value, with acquired, hidden and position
 * fields.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Chest;

public class BattleHonorRewardInfo
	{
		[XmlElement("rewardType")] public string RewardType;
		[XmlElement("honor")] public int Honor;
		[XmlElement("acquired")] public bool Acquired;

		[XmlElement("position")] public int Position;

		[XmlElement("hidden")] public bool Hidden;
	}
