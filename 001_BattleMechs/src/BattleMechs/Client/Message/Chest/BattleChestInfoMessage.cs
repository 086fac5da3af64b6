/*
 * Adds a RequiredHonor value to the fields inherited from AChestRewardMessage.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Chest;

	public class BattleChestInfoMessage : AChestRewardMessage
	{
		[XmlElement("requiredHonor")]
		public int RequiredHonor;
	}
