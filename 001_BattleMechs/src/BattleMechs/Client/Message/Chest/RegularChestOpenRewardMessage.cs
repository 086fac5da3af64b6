/*
 * XML reply after a regular chest is opened, carrying the chest state and a wallet update.
 */
using System;
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Chest;
  
	[XmlType("regularChestOpenRewardMessage")]
	public class RegularChestOpenRewardMessage
	{
		/// <summary>
		/// The obsolete ChestInfoLite is kept next to RegularChestInfoLite, so a reply can fill
		/// either form of the chest state.
		/// </summary>
		[Obsolete]
		[XmlElement("chestInfoLite")]
		public ChestInfoLite ChestInfoLite;

		[XmlElement("regularChestInfoLite")]
		public RegularChestInfoLite RegularChestInfoLite;

    [XmlElement("walletUpdateMessage")]
    public WalletUpdateMessage WalletUpdateMessage;
		
	}
