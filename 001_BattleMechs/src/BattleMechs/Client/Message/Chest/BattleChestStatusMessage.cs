/*
 * XML summary of battle chests that gathers the per-chest BattleChestInfoMessage entries, honor
 * milestones, chest rewards, the current honor total and the division into one message.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Chest;

	[XmlType("battleChestStatusMessage")]
	public class BattleChestStatusMessage
	{
		[XmlElement("battleChestInfoMessages")]
		public Collection<BattleChestInfoMessage> BattleChestInfoMessages;

		[XmlElement("honorRewards")]
		public Collection<BattleHonorRewardInfo> HonorRewards;

		[XmlElement("chestRewards")]
		public Collection<BattleChestRewardMessage> ChestRewards;

		[XmlElement("currentHonor")]
		public int CurrentHonor;

		/// <summary>
		/// Uses the same IdWithLong type as RegularChestStatusMessage.Division.
		/// </summary>
		[XmlElement("division")]
		public IdWithLong Division;
	}
