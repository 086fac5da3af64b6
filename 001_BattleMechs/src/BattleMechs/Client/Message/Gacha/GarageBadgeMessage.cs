/*
 * Garage badge entry readable as XML and as MessagePack. It points at a gacha preset and an entry
 * point and carries badge and highlight flags.
 */
using System;
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha;
  
  [XmlType("garageBadgeMessage")]
  [MessagePack.MessagePackObject(true)]
  public class GarageBadgeMessage
  {
    [XmlElement("id")]
    public string Id;
    
    [XmlElement("externalLinks")]
    public ExternalLinks ExternalLinks;
    
    /// <summary>
    /// Obsolete fields such as this one repeat members of the obsolete HappeningParamsMessage,
    /// where happeningPresetType holds the preset that GachaPresetType holds here.
    /// </summary>
    [Obsolete]
    [XmlElement("dateRangeWithId")]
    public DateRangeWithId DateRangeWithId;
    
    [XmlElement("badgeValue")]
    public bool BadgeValue;
    
    [XmlElement("gachaPresetType")]
    public string GachaPresetType;
    
    [XmlElement("entryPoint")]
    public string EntryPoint;
    
    [Obsolete]
    [XmlElement("minLevel")]
    public int MinLevel;
    
    [XmlElement("highlightEntryPoint")]
    public bool HighlightEntryPoint;
    
    [Obsolete]
    [XmlElement("bannerId")]
    public string BannerId;
    
    [Obsolete]
    [XmlElement("isTimerOn")]
    public bool IsTimerOn;
  }
