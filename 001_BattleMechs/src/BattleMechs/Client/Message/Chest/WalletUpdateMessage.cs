/*
 * Wallet change readable as XML and as MessagePack. It is given as two ContentItemInfo
 * collections, current content and content delta, so both use the same type, id and value fields.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Message.Gacha.Reward;
  
namespace BattleMechs.Client.Message.Chest;
  
	[XmlType("walletUpdateMessage")]
  [MessagePack.MessagePackObject(true)]
	public class WalletUpdateMessage
	{
		[XmlElement("currentContent")]
		public Collection<ContentItemInfo> CurrentContent;

		[XmlElement("contentDelta")]
		public Collection<ContentItemInfo> ContentDelta;
	}
