/*
 * Offer wall reply readable as XML and as MessagePack, with the resulting wallet update and the
 * number of remaining offer walls.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Message.Chest;
  
namespace BattleMechs.Client.Message.Offerwall;
  
	[XmlType("offerWallResponseMessage")]
  [MessagePack.MessagePackObject(true)]
	public class OfferWallResponseMessage
	{
		[XmlElement("walletUpdateMessage")]
		public WalletUpdateMessage WalletUpdateMessage;

    [XmlElement("remainingOfferWalls")]
		public int RemainingOfferWalls;
	}
