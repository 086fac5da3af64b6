/*
 * Full setup of one gacha container, readable as XML and as MessagePack. It covers the items,
 * preview items and rewards, the view type, a time window, display text and order, open and reset
 * prices, exclusion rules, and optional video ad, label and monopoly settings.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
  
namespace BattleMechs.Client.Message.Gacha;
  
  [XmlType("gachaContainerSettings")]
  [MessagePack.MessagePackObject(true)]
  public class GachaContainerSettings
  {
    [XmlElement("id")]
    public string Id;
    
    [XmlElement("items")]
    public List<RewardItemMessage> Items;

    [XmlElement("previewItems")]
    public List<ContentItemInfo> PreviewItems;
    
    [XmlElement("rewards")]
    public Collection<GachaRewardMessage> Rewards;
    
    /// <summary>
    /// Holds a string such as the GachaViewType constants, but the field itself accepts any string.
    /// </summary>
    [XmlElement("gachaViewType")]
    public string GachaViewType;
    
    [XmlElement("fromTime")]
    public long FromTime;
    
    [XmlElement("toTime")]
    public long ToTime;
    
    [XmlElement("name")]
    public string Name;
    
    [XmlElement("description")]
    public string Description;
    
    [XmlElement("order")]
    public int Order;
    
    [XmlElement("isNew")]
    public bool IsNew;
    
    [XmlElement("chestType")]
    public string ChestType;
    
    [XmlElement("openPrice")]
    public IdWithLong OpenPrice;
    
    [XmlElement("resetPrice")]
    public IdWithLong ResetPrice;

    /// <summary>
    /// ExcludeCount sits next to the ExcludedItems id list. GachaOpenMessage sends its own
    /// ExcludedItemIds.
    /// </summary>
    [XmlElement("excludeCount")]
    public int ExcludeCount;
    
    [XmlElement("excludedItems")]
    public List<string> ExcludedItems;

    [XmlElement("lotteryStyleId")]
    public string LotteryStyleId;

    /// <summary>
    /// The element name is given twice with the same value, so the XML name is videoAd either way.
    /// </summary>
    [XmlElement("videoAd", ElementName = "videoAd")]
    public VideoAdStateMessage VideoAd;

    [XmlElement("showInCarousel")]
    public bool ShowInCarousel;

    [XmlElement("label")]
    public LotteryLabelMessage Label;

    /// <summary>
    /// MonopolyContainerSettings carries the current position and the lap rewards for this
    /// container.
    /// </summary>
    [XmlElement("monopoly")]
    public MonopolyContainerSettings Monopoly;

    [XmlElement("trackId")]
    public string TrackId;
  }
