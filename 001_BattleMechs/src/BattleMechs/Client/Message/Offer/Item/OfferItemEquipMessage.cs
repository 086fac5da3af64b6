/*
 * Equipment or module part of an offer. Its fields have no attributes, so their names serialize as
 * written.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Offer.Item;
  
  
	[XmlType("offerItemEquipMessage")]
  [MessagePack.MessagePackObject(true)]
  public class OfferItemEquipMessage
  {
      
    public string typeId;
    
    public int level;
    
    public int displayLevel;
    
    public int rank;
  }
