/*
 * Currency part of an offer. With no XmlElement names, the XML elements and MessagePack keys are
 * the lowercase field names, and protobuf tags are 1 and 2.
 */
using System.Xml.Serialization;
using ProtoBuf;
  
namespace BattleMechs.Client.Message.Offer.Item;
  
  
  [ProtoContract]
	[XmlType("offerItemCurrencyMessage")]
  [MessagePack.MessagePackObject(true)]
  public class OfferItemCurrencyMessage
  {
    [ProtoMember(1)]
    public string currency;
    
    [ProtoMember(2)]
    public long count;
  }
