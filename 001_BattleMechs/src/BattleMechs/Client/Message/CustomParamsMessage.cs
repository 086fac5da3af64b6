/*
 * Holds the client configuration as a flat set of feature flags, level thresholds, timings, prices
 * and lists, with a few small nested config types, all read straight from public fields since no
 * type here has behavior. GarageMessage carries one instance, and XmlSerializer or MessagePack
 * fill it. Members with no XmlElement attribute use the field name as the XML element name.
 * PascalCase members renamed to camelCase in XML still use the member name as their MessagePack
 * key, because MessagePackObject(true) keys by member name. That means
 * "visibleCaptureZonesEnabled" in XML is "VisibleCaptureZonesEnabled" in MessagePack, and renaming
 * any field changes its MessagePack key.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MessagePack;
using BattleMechs.Client.Message.Chest;
using BattleMechs.Client.Message.Config;
using BattleMechs.Client.Message.Festival;
using BattleMechs.Client.Message.GameMode;
using BattleMechs.Client.Message.Gacha;
using BattleMechs.Client.Message.Workshop;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// The XML type name and the MessagePack string keys both come from attributes and member
    /// names, so reordering members changes neither format.
    /// </summary>
    [XmlType("customParamsMessage")]
    [MessagePack.MessagePackObject(true)]
    public class CustomParamsMessage
    {
        /// <summary>
        /// The XML element is camelCase while the MessagePack key stays
        /// "VisibleCaptureZonesEnabled", so both spellings must be kept in step with the server.
        /// </summary>
        [XmlElement("visibleCaptureZonesEnabled")]
        public bool VisibleCaptureZonesEnabled;

        /// <summary>
        /// Read together with maxPlayerCount; both are stored exactly as received, and nothing here
        /// checks that the minimum is not above the maximum.
        /// </summary>
        public int minPlayerCount;

        public int maxPlayerCount;

        /// <summary>
        /// Timing values in this class are doubles or ints exactly as sent; no unit conversion
        /// happens in this type.
        /// </summary>
        public double matchPlayersInterval;

        public int maxLevel;

        public int minLevelRange;

        public int maxLevelRange;

        public int playerCountStep;

        public double maxWaitTime;

        public double newGroupMatchingDelay;

        public double matchedConfirmationTimeout;

        public double reconnectionInterval;

        public double reconnectionOnFailInterval;

        public int serverIndex;

        public int premiumPopupRepeat;

        public bool isOldMatching;

        /// <summary>
        /// Level at which "no need to buy right now" is displayed in the premium popup
        /// </summary>
        public int premiumPopupLevel;

        /// <summary>
        /// 190% is x2.9
        /// </summary>
        public int premiumPercentage;

        public int premium499cDays;

        public int premium999cDays;

        public int maxGamesWithBots;

        [XmlElement("botMultikillEnabled")]
        public bool BotMultikillEnabled;

        public int renamePriceHard;

        public int maxQuestAdditionalCount;

        public int maxQuestFreeSkips;

        /// <summary>
        /// A bare XmlElement on an array drops the wrapper element, so each entry is its own
        /// botWaitTimings element under the parent. With no such elements, the array stays unset.
        /// </summary>
        [XmlElement]
        public int[] botWaitTimings;

        /// <summary>
        /// Like botWaitTimings, each value is a separate scoresDecreaseDeltas element with no
        /// enclosing list element.
        /// </summary>
        [XmlElement]
        public Collection<int> scoresDecreaseDeltas;

        [XmlElement]
        public Collection<string> locations;

        public int gameMaxOpenTimeMillis;

        public bool notShowQuestsButton;

        public bool notShowLabButton;

        public int questsAvailableSince;

        public int laboratoryAvailableSince;

        public int suggestionsAvailableSince;

        public int platoonAvailableSince;

        public int eventsAvailableSince;

        public bool tutorialQuestsEnabled;

        public bool legacyScoresEnabled;

        public bool newYear;

        public int mtsPromoBattles;

        public bool disableChat;

        public int minNameLength;

        public int maxNameLength;

        public int premiumProlongateThreshold;

        public bool clansDisabled;

        [XmlElement("clanGiftUiAvailableAfterMinutes")]
        public int ClanGiftUiAvailableAfterMinutes;

        [XmlElement("recommendedClansPosition")]
        public int RecommendedClansPosition;

        public bool newMatchMaking;

        public int speedHackClientBarrier;

        public double speedHackAllowedInaccuracy;

        public string birthdayEventSocialFb;

        public string birthdayEventSocialVk;

        public string birthdayEventSocialLobi;

        public int battleInClanHard;

        public int battleInSquadHard;

        public int lowEndMobileMinQualityLevel;

        public bool disabledMatchesWithPlayersBeforeBots;

        /// <summary>
        /// Nested object; its XML element is named after this field, and its own items follow the
        /// rangeModifier layout below.
        /// </summary>
        public BotGameDamageModifiers botGameDamageModifiers;

        public int botStartDelay;

        [XmlElement("botTeamDestructionTimeout")]
        public int BotTeamDestructionTimeout;

        public string testFeedbackUrl;

        [XmlElement]
        public Collection<int> nDayWinSoft;

        public int showNDayBonusBarFromLevel;

        public int showNDayBonusBarToLevel;

        public int showNDayBonusTimerFromLevel;

        public int showNDayBonusTimerToLevel;

        /// <summary>
        /// A two-int range given as fromValue and toValue; the order of the two bounds is not
        /// enforced here.
        /// </summary>
        public ConfigIntRange noRobotsViewModePrompt;

        public bool itemsSaleEnabled;

        public bool disableIpv6Fixes;

        public bool duelEnabled;     

        public int duelAvailableSinceLevel;        

        public int duelInviteMinTimeToShow;        

        public bool skinsEnabled;

        /// <summary>
        /// The member has the same name as its type, which C# allows; the XML element is
        /// "garageBadgesSettings".
        /// </summary>
        [XmlElement("garageBadgesSettings")]
        public GarageBadgesSettings GarageBadgesSettings;

        public bool disableShare;

        public bool leaguesUIDisabled;

        public int newsFromLevel;

        [XmlElement]
        public Collection<string> battleMapsWithBots;

        public bool newNotificationsClientVersion;

        public bool showTutorial;

        [XmlElement("showPreloaderTutorial")]
        public bool ShowPreloaderTutorial;

        [XmlElement("sevenDaysActivityScoresEnabled")]
        public bool SevenDaysActivityScoresEnabled;

        public bool useLegacyProducts;

        /// <summary>
        /// if FALSE => show only on rejoin or general fail (ignore before server)
        /// </summary>
        public bool alwaysShowContactButton;

        public bool offerFeatureEnabled;

        public string helpdesk;

        public bool playerFacebookNameShowToAll;

        [XmlElement("gameModeQueues")]
        public GameModeQueueParamsMessage GameModeQueues;

        [XmlElement]
        public Collection<int> skipUpgradeTime;

        [XmlElement]
        public Collection<int> skipUpgradeHard;

        /// <summary>
        /// ElementName = "..." is the named form of the same XmlElement setting used positionally
        /// elsewhere; both produce the same element name.
        /// </summary>
        [XmlElement(ElementName = "legalUrl")]
        public string LegalUrl;

        [XmlElement(ElementName = "leagueAvailableSinceLevel")]
        public int LeagueAvailableSinceLevel;

        [XmlElement(ElementName = "newBotsMatching")]
        public bool NewBotsMatching;

        [XmlElement(ElementName = "usePhotonInboxApiV2")]
        public bool UsePhotonInboxApiV2;

        [XmlElement(ElementName = "hangarPresetsConfig")]
        public HangarPresetsConfig HangarPresetsConfig;

        [XmlElement("serverBalanceDataEnabled")]
        public bool ServerBalanceDataEnabled;

        [XmlElement("shardsFeatureEnabled")]
        public bool ShardsFeatureEnabled;

        [XmlElement("shardsInfoMessage")]
        public ShardsInfoMessage ShardsInfoMessage;

        /// <summary>
        /// A named XmlElement on a List still flattens it, giving one rankColors element per
        /// ItemColor with no wrapper.
        /// </summary>
        [XmlElement("rankColors")]
        public List<ItemColor> RankColors;

        [XmlElement("rankSymbolColors")]
        public List<ItemColor> RankSymbolColors;

        [XmlElement("itemPromotionEnabled")]
        public bool ItemPromotionEnabled;

        [XmlElement(ElementName = "videoAdEnabled")]
        public bool VideoAdEnabled;

        [XmlElement(ElementName = "regularChestsEnabled")]
        public bool RegularChestsEnabled;

        [XmlElement(ElementName = "battleChestsEnabled")]
        public bool BattleChestsEnabled;

        [XmlElement(ElementName = "hudParameters")]
        public HUDMessage HudParameters;

        [XmlElement("autospawnDurationSec")]
        public int AutospawnDurationSec;

        [XmlElement("autospawnForResurrectionTokens")]
        public bool AutospawnForResurrectionTokens;

        /// <summary>
        /// A list of IdWithLong pairs serves as a map here, since XmlSerializer cannot serialize
        /// dictionaries. Duplicate ids are passed through unchanged.
        /// </summary>
        [XmlElement("clanLeagueToQuestNumber")]
        public List<IdWithLong> ClanLeagueToQuestNumber;

        [XmlElement(ElementName = "clanParticipantMinLevel")]
        public int ClanParticipantMinLevel;

        [XmlElement(ElementName = "clanLeagueEnabled")]
        public bool ClanLeagueEnabled;

        [XmlElement(ElementName = "clanQuestsEnabled")]
        public bool ClanQuestsEnabled;

        [XmlElement("reconnectBeforeFinishSec")]
        public int ReconnectBeforeFinishSec;

        [XmlElement(ElementName = "skirmishDescription")]
        public string SkirmishDescription;

        [XmlElement("scratchCardsConfigMessage")]
        public ScratchCardsConfigMessage ScratchCardsConfigMessage;

        [XmlElement("workshopConversionEnabled")]
        public bool WorkshopConversionEnabled;

        [XmlElement("workshop20Enabled")]
        public bool Workshop20Enabled;

        [XmlElement("workshopActivateLevel")]
        public int WorkshopActivateLevel;

        [XmlElement("workshopFastPurchaseEnabled")]
        public bool WorkshopFastPurchaseEnabled;

        /// <summary>
        /// Kept separate from skipUpgradeTime; both lists are repeated elements with no wrapper.
        /// </summary>
        [XmlElement("workshopSkipUpgradeTime")]
        public Collection<int> WorkshopSkipUpgradeTime;

        [XmlElement("workshopSkipUpgradeHard")]
        public Collection<int> WorkshopSkipUpgradeHard;

        [XmlElement("buffFeatureAvailable")]
        public bool BuffFeatureAvailable;

        [XmlElement("buffAvailableFromLevel")]
        public int BuffAvailableFromLevel;

        [XmlElement("buffNotificationEnabled")]
        public bool BuffNotificationEnabled;

        [XmlElement("upgradeRushLevel")]
        public int UpgradeRushLevel;

        [XmlElement("upgradeRushEnabled")]
        public bool UpgradeRushEnabled;

        [XmlElement("premium20Enabled")]
        public bool Premium20Enabled;

        /// <summary>
        /// Stored as long, unlike the int UpgradeRushLevel, so larger values survive the round
        /// trip.
        /// </summary>
        [XmlElement("upgradeRushTo")]
        public long UpgradeRushTo;

        [XmlElement("minimalHP")]
        public double MinimalHP;

        [XmlElement(ElementName = "modulesAvailabilityConfig")]
        public ModulesAvailabilityConfig ModulesAvailabilityConfig;

        [XmlElement("modulesActivateForHardEnabled")]
        public bool ModulesActivateForHardEnabled;

        [XmlElement("buttonSettings")]
        public List<ButtonSettingsMessage> ButtonSettings;

        [XmlElement("battleUIShowNicknameIcon")]
        public bool BattleUIShowNicknameIcon;

        [XmlElement("battleUIShowCornerIcon")]
        public bool BattleUIShowCornerIcon;

        [XmlElement("battleUIEffectsPriorities")]
        public List<IdWithInt> BattleUIEffectsPriorities;

        [XmlElement("offerWallAvailable")]
        public bool OfferWallAvailable;

        /// <summary>
        /// The member name is lowercase, so the XML element and the MessagePack key are both
        /// "externalLinks".
        /// </summary>
        [XmlElement("externalLinks")]
        public ExternalLinksMessage externalLinks;
    }

    /// <summary>
    /// Container for the bot damage table; each RangeModifier appears as a repeated rangeModifiers
    /// element with no wrapper.
    /// </summary>
    [XmlType("botGameDamageModifiers")]
    [MessagePack.MessagePackObject(true)]
    public class BotGameDamageModifiers
    {
        [XmlElement]
        public Collection<RangeModifier> rangeModifiers;
    }

    [XmlType("rangeModifier")]
    [MessagePack.MessagePackObject(true)]
    public class RangeModifier
    {
        /// <summary>
        /// All three values are whole-number percentages as sent; no clamping or sorting by
        /// fromHpPercent happens in this type.
        /// </summary>
        public int fromHpPercent;

        public int incomePercent;

        public int outcomePercent;
    }

    [XmlType("configIntRange")]
    [MessagePack.MessagePackObject(true)]
    public class ConfigIntRange
    {
        /// <summary>
        /// The bounds are plain ints; nothing here ensures fromValue is not greater than toValue.
        /// </summary>
        public int fromValue;

        public int toValue;
    }

    /// <summary>
    /// This type has no XmlType, so its XML type name defaults to the class name; when nested, the
    /// referencing field's XmlElement gives the element name.
    /// </summary>
    [MessagePack.MessagePackObject(true)]
    public class HangarPresetsConfig
    {
        [XmlElement(ElementName = "hangarPresetsMaxCount")]
        public int HangarPresetsMaxCount;

        [XmlElement(ElementName = "hangarPresetsPriceHard")]
        public int HangarPresetsPriceHard;

        [XmlElement(ElementName = "hangarPresetsAvailableFromLevel")]
        public int HangarPresetsAvailableFromLevel;

        [XmlElement(ElementName = "hangarPresetsAvailableFromSlots")]
        public int HangarPresetsAvailableFromSlots;
    }

    /// <summary>
    /// Groups the banner flag with the link and its description text.
    /// </summary>
    [XmlType("scratchCardsConfigMessage")]
    [MessagePack.MessagePackObject(true)]
    public class ScratchCardsConfigMessage
    {
        [XmlElement(ElementName = "scratchCardsBannerEnabled")]
        public bool ScratchCardsBannerEnabled;

        [XmlElement(ElementName = "scratchCardsLink")]
        public string ScratchCardsLink;

        [XmlElement(ElementName = "scratchCardsLinkDescription")]
        public string ScratchCardsLinkDescription;
    }

    /// <summary>
    /// A single flag wrapped in an object, so the XML and MessagePack shape is an element holding
    /// "featureEnabled".
    /// </summary>
    [XmlType("modulesAvailabilityConfig")]
    [MessagePack.MessagePackObject(true)]
    public class ModulesAvailabilityConfig
    {
        [XmlElement(ElementName = "featureEnabled")]
        public bool FeatureEnabled;
    }
}
