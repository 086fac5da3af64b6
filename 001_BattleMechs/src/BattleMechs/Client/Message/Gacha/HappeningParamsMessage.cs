/*
 * Obsolete XML record with the same badge, link, date range, entry point, level, banner and timer
 * fields that GarageBadgeMessage carries, except that the preset is named happeningPresetType.
 */
using System;
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha;
  
	[XmlType("happeningParamsMessage")]
	[Obsolete]
	public class HappeningParamsMessage
	{
    [XmlElement("externalLinks")]
    public ExternalLinks ExternalLinks;
    
    [XmlElement("dateRangeWithId")]
    public DateRangeWithId DateRangeWithId;
    
    [XmlElement("badgeValue")]
		public bool BadgeValue;
		
    /// <summary>
    /// Its values match the obsolete HappeningPresetType constants.
    /// </summary>
    [XmlElement("happeningPresetType")]
    public string HappeningPresetType;
    
    [XmlElement("entryPoint")]
    public string EntryPoint;
    
    [XmlElement("minLevel")]
    public int MinLevel;
    
    [XmlElement("highlightEntryPoint")]
		public bool HighlightEntryPoint;
		
    [XmlElement("bannerId")]
    public string BannerId;
    
    [XmlElement("isTimerOn")]
		public bool IsTimerOn;
	}
