/*
 * Regular chest status readable as XML and as MessagePack. It holds the current chest state, its
 * reward messages and the division, in the same shape as BattleChestStatusMessage.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Chest;
  
	[XmlType("regularChestStatusMessage")]
	[MessagePack.MessagePackObject(true)]
	public class RegularChestStatusMessage
	{
		[XmlElement("regularChestInfoLite")]
		public RegularChestInfoLite RegularChestInfoLite;

		[XmlElement("chestRewardMessages")]
		public Collection<ChestRewardMessage> ChestRewardMessages;

		[XmlElement("division")]
		public IdWithLong Division;
	}
