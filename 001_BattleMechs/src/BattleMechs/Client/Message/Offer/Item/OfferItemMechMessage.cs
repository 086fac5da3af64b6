/*
 * Mech part of an offer: a type id, levels, rank, skin, and the equipment fitted in each slot.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;
  
namespace BattleMechs.Client.Message.Offer.Item;
  
  
  [ProtoContract]
	[XmlType("offerItemMechMessage")]
  [MessagePack.MessagePackObject(true)]
  public class OfferItemMechMessage
  {
      
    public string typeId;
    
    public int level;
    
    public int rank;
    
    /// <summary>
    /// A bare XmlElement on a List writes each Equip as a repeated equips element, with no wrapper.
    /// </summary>
    [XmlElement]
    public List<Equip> equips;
    
    public int displayLevel;
    
    public string skinId;
    
    /// <summary>
    /// Pairs a slot number with the OfferItemEquipMessage fitted there.
    /// </summary>
    [ProtoContract]
    [XmlType("equip")]
    [MessagePack.MessagePackObject(true)]
    public class Equip
    {
        
      public int slot;
      
      public OfferItemEquipMessage equip;
    }
  }
