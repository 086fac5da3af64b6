/*
 * Premium part of an offer: a single int duration under protobuf tag 1.
 */
using System.Xml.Serialization;
using ProtoBuf;
  
namespace BattleMechs.Client.Message.Offer.Item;
  
  
	[ProtoContract]
	[XmlType("offerItemPremiumMessage")]
  [MessagePack.MessagePackObject(true)]
  public class OfferItemPremiumMessage
  {
      
    [ProtoMember(1)]
    public int duration;
    
  }
