/*
 * XML snapshot of a player's buffs, with the stored and active lists side by side and the
 * PlayerWalletState in the same reply.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Message.Player;
  
namespace BattleMechs.Client.Message.Buff;
  
	[XmlType("playerBuffInfoMessage")]
	public class PlayerBuffInfoMessage
	{
		[XmlElement("storedBuffs")]
		public Collection<StoredBuff> StoredBuffs;

		[XmlElement("activeBuffs")]
		public Collection<ActiveBuff> ActiveBuffs;

		[XmlElement("playerWalletState")]
		public PlayerWalletState PlayerWalletState;
	}
