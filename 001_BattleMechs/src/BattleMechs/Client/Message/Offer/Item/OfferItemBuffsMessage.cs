/*
 * Buff part of an offer: a buff id and a long count, sent under tag 6 of OfferItemMessage.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Message.Battle;

namespace BattleMechs.Client.Message.Offer.Item;
  
	[XmlType("offerItemBuffsMessage")]
  [MessagePack.MessagePackObject(true)]
  public class OfferItemBuffsMessage
  {
    [XmlElement("buffId")]
    public string BuffId;
    
    [XmlElement("count")]
    public long Count;
  }
