/*
 * Offer item with one field for each content kind: mech, equip, module, currency, premium, shards
 * or buffs.
 */
using System.Xml.Serialization;
using ProtoBuf;
  
namespace BattleMechs.Client.Message.Offer.Item;
  
  [ProtoContract]
	[XmlType("offerItemMessage")]
  [MessagePack.MessagePackObject(true)]
  public class OfferItemMessage
  {
      
    [ProtoMember(1)]
    public OfferItemMechMessage mech;
    
    [ProtoMember(2)]
    public OfferItemEquipMessage equip;
    
    /// <summary>
    /// Module uses tag 7 even though it sits third in the source, because protobuf-net keys fields
    /// by tag. Its MessagePack key is Module while its XML name is module.
    /// </summary>
    [ProtoMember(7)]
    [XmlElement("module")]
    public OfferItemEquipMessage Module;
    
    [ProtoMember(3)]
    public OfferItemCurrencyMessage currency;
    
    [ProtoMember(4)]
    public OfferItemPremiumMessage premium;
    
    [ProtoMember(5)]
    public OfferItemShardsMessage shards;
      
    [ProtoMember(6)]
    public OfferItemBuffsMessage buffs;
    
  }
