/*
 * Maps a runtime Type to a newly created MessagePack formatter, or to null for any type outside
 * its fixed set of 167. A static constructor fills a private Dictionary<Type, int> once, giving
 * each supported type a key from 0 to 166; GetFormatter looks the type up and switches on that key
 * to construct the formatter. Keys 0 to 33 are closed List<T> and Dictionary<TKey, TValue> types
 * served by the library's ListFormatter and DictionaryFormatter, and keys 34 to 166 are single
 * message types served by formatters from GeneratedSerializers.Formatters. The dictionary and the
 * switch share one numbering and must change together.
 */
using System;
using System.Collections.Generic;

namespace GeneratedSerializers.Resolvers
{
    /// <summary>
    /// Static with no access modifier, so it is internal to its assembly and has no instances; its
    /// only state is the lookup table, which the static constructor fills and GetFormatter only
    /// reads.
    /// </summary>
    static class GeneratedResolverGetFormatterHelper
    {

        /// <summary>
        /// Table from an exact Type to its case number in GetFormatter. The field is readonly and
        /// nothing in this class adds or removes entries after the static constructor, so the
        /// supported set is exactly the 167 types listed below. Lookups use Type equality:
        /// List&lt;int&gt; matches key 0, but IList&lt;int&gt;, List&lt;long&gt; or a subclass of a
        /// listed message type match nothing and lead to null.
        /// </summary>
        static readonly Dictionary<Type, int> lookup;

        /// <summary>
        /// Runs once, before the first access to lookup, so GetFormatter never sees a partly filled
        /// table. If this constructor threw, for example on a duplicate key, the runtime would
        /// raise a TypeInitializationException on the first use of the class and again on every
        /// later use.
        /// </summary>
        static GeneratedResolverGetFormatterHelper()
        {
            // The capacity of 167 equals the number of entries, so the table is built without
            // growing; it sets only the initial storage and is no limit. The collection
            // initializer calls Add for each pair, and Add throws on a duplicate key, so listing
            // the same Type twice fails during type initialization rather than keeping one entry.
            // Two different Types given the same number are not detected here, and both would
            // reach the same case. To add a type, give it the next free number, 167, here and add
            // a matching case in GetFormatter.
            lookup = new Dictionary<Type, int>(167)
            {
                {typeof(global::System.Collections.Generic.List<int>), 0},
                {typeof(global::System.Collections.Generic.List<string>), 1},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.balance.MechBalance>), 2},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.balance.EquipBalance>), 3},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.balance.ModuleBalance>), 4},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage>), 5},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.GarageBadgeMessage>), 6},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.RareItemsDropMessage>), 7},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.RewardItemMessage>), 8},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>), 9},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ValueWithNameAndUnit>), 10},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams>), 11},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.GameMode.GameModeParams>), 12},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Offer.Item.OfferItemMechMessage.Equip>), 13},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Offer.Item.OfferItemMessage>), 14},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Offer.OfferMessage>), 15},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Popup.PopupMessage>), 16},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Config.ItemColor>), 17},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>), 18},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ButtonSettingsMessage>), 19},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithInt>), 20},
                {typeof(global::System.Collections.Generic.List<double>), 21},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.DoubleListMessage>), 22},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.NotificationMessage>), 23},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Festival.FestivalInfoMessage>), 24},
                {typeof(global::System.Collections.Generic.Dictionary<string, global::BattleMechs.Client.Message.NetAddress>), 25},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.MechItemMessage>), 26},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.SlotsKeyValuePair>), 27},
                {typeof(global::System.Collections.Generic.Dictionary<string, string>), 28},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage>), 29},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage>), 30},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage>), 31},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage>), 32},
                {typeof(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage>), 33},
                {typeof(global::BattleMechs.Client.Message.UpgradeType), 34},
                {typeof(global::BattleMechs.Client.Message.Popup.PopupStyle), 35},
                {typeof(global::BattleMechs.Client.Message.balance.MechBalance), 36},
                {typeof(global::BattleMechs.Client.Message.balance.EffectStatsMessage), 37},
                {typeof(global::BattleMechs.Client.Message.balance.EquipBalance), 38},
                {typeof(global::BattleMechs.Client.Message.balance.ModuleBalance), 39},
                {typeof(global::BattleMechs.Client.Message.balance.BalanceData), 40},
                {typeof(global::BattleMechs.Client.Message.balance.BalanceMessage), 41},
                {typeof(global::BattleMechs.Client.Message.ButtonSettingsMessage), 42},
                {typeof(global::BattleMechs.Client.Message.Chest.AChestRewardMessage), 43},
                {typeof(global::BattleMechs.Client.Message.VideoAdStateMessage), 44},
                {typeof(global::BattleMechs.Client.Message.Chest.RegularChestInfoLite), 45},
                {typeof(global::BattleMechs.Client.Message.AnalyticBundle), 46},
                {typeof(global::BattleMechs.Client.Message.IdWithLong), 47},
                {typeof(global::BattleMechs.Client.Message.Chest.RegularChestStatusMessage), 48},
                {typeof(global::BattleMechs.Client.Message.Chest.BattleChestInfoLite), 49},
                {typeof(global::BattleMechs.Client.Message.Config.HUDMessage), 50},
                {typeof(global::BattleMechs.Client.Message.Config.HUDMessageParam), 51},
                {typeof(global::BattleMechs.Client.Message.Config.HUDMessageParamString), 52},
                {typeof(global::BattleMechs.Client.Message.Config.HUDMessageParamBoolean), 53},
                {typeof(global::BattleMechs.Client.Message.DivisionLiteMessage), 54},
                {typeof(global::BattleMechs.Client.Message.DateRangeWithId), 55},
                {typeof(global::BattleMechs.Client.Message.ExternalLinks), 56},
                {typeof(global::BattleMechs.Client.Message.Festival.FestivalInfoMessage), 57},
                {typeof(global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo), 58},
                {typeof(global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage), 59},
                {typeof(global::BattleMechs.Client.Message.Gacha.MonopolyContainerSettings), 60},
                {typeof(global::BattleMechs.Client.Message.IdWithInt), 61},
                {typeof(global::BattleMechs.Client.Message.LotteryLabelMessage), 62},
                {typeof(global::BattleMechs.Client.Message.Chest.ChestRewardMessage), 63},
                {typeof(global::BattleMechs.Client.Message.Chest.WalletUpdateMessage), 64},
                {typeof(global::BattleMechs.Client.Message.Gacha.GarageBadgeMessage), 65},
                {typeof(global::BattleMechs.Client.Message.Gacha.HappeningViewSettings), 66},
                {typeof(global::BattleMechs.Client.Message.Gacha.Reward.CommonRewardMessage), 67},
                {typeof(global::BattleMechs.Client.Message.DropItem), 68},
                {typeof(global::BattleMechs.Client.Message.RareItemsDropMessage), 69},
                {typeof(global::BattleMechs.Client.Message.Gacha.AllRareDropMessage), 70},
                {typeof(global::BattleMechs.Client.Message.Gacha.GarageBadgesSettings), 71},
                {typeof(global::BattleMechs.Client.Message.Gacha.PermaGachaBonusSettings), 72},
                {typeof(global::BattleMechs.Client.Message.Gacha.GachaClientSettings), 73},
                {typeof(global::BattleMechs.Client.Message.RewardItemMessage), 74},
                {typeof(global::BattleMechs.Client.Message.Gacha.GachaContainerSettings), 75},
                {typeof(global::BattleMechs.Client.Message.MechItemMessage), 76},
                {typeof(global::BattleMechs.Client.Message.ValueWithNameAndUnit), 77},
                {typeof(global::BattleMechs.Client.Message.ModuleProtoMessage), 78},
                {typeof(global::BattleMechs.Client.Message.Offerwall.OfferWallResponseMessage), 79},
                {typeof(global::BattleMechs.Client.Message.Offer.Item.OfferItemShardsMessage), 80},
                {typeof(global::BattleMechs.Client.Message.Offer.Item.OfferItemBuffsMessage), 81},
                {typeof(global::BattleMechs.Client.Message.PlayerModuleMessage), 82},
                {typeof(global::BattleMechs.Client.Message.Player.PlayerWalletState), 83},
                {typeof(global::BattleMechs.Client.Message.ShardInfo), 84},
                {typeof(global::BattleMechs.Client.Message.ModeParams), 85},
                {typeof(global::BattleMechs.Client.Message.ModeParamsMessage), 86},
                {typeof(global::BattleMechs.Client.Message.GameMode.GameModeParams), 87},
                {typeof(global::BattleMechs.Client.Message.GameMode.GameModeQueueParams), 88},
                {typeof(global::BattleMechs.Client.Message.GameMode.GameModeQueueParamsMessage), 89},
                {typeof(global::BattleMechs.Client.Message.Offer.Item.OfferItemCurrencyMessage), 90},
                {typeof(global::BattleMechs.Client.Message.Offer.Item.OfferItemEquipMessage), 91},
                {typeof(global::BattleMechs.Client.Message.Offer.Item.OfferItemMechMessage.Equip), 92},
                {typeof(global::BattleMechs.Client.Message.Offer.Item.OfferItemMechMessage), 93},
                {typeof(global::BattleMechs.Client.Message.Offer.Item.OfferItemPremiumMessage), 94},
                {typeof(global::BattleMechs.Client.Message.Offer.Item.OfferItemMessage), 95},
                {typeof(global::BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessage), 96},
                {typeof(global::BattleMechs.Client.Message.Offer.Price.OfferPriceRealMessage), 97},
                {typeof(global::BattleMechs.Client.Message.Offer.Price.OfferPriceMessage), 98},
                {typeof(global::BattleMechs.Client.Message.Offer.OfferMessage), 99},
                {typeof(global::BattleMechs.Client.Message.Popup.PopupArt), 100},
                {typeof(global::BattleMechs.Client.Message.Popup.PopupMessage), 101},
                {typeof(global::BattleMechs.Client.Message.Offer.OfferListMessage), 102},
                {typeof(global::BattleMechs.Client.Message.Gacha.RewardItemsMessage), 103},
                {typeof(global::BattleMechs.Client.Message.ProductLiteMessage), 104},
                {typeof(global::BattleMechs.Client.Message.AbstractMessage), 105},
                {typeof(global::BattleMechs.Client.Message.AllTypesMessage), 106},
                {typeof(global::BattleMechs.Client.Message.BadgeResponseMessage), 107},
                {typeof(global::BattleMechs.Client.Message.Config.ItemColor), 108},
                {typeof(global::BattleMechs.Client.Message.BeanWithId), 109},
                {typeof(global::BattleMechs.Client.Message.BotGameDamageModifiers), 110},
                {typeof(global::BattleMechs.Client.Message.ConfigIntRange), 111},
                {typeof(global::BattleMechs.Client.Message.HangarPresetsConfig), 112},
                {typeof(global::BattleMechs.Client.Message.ShardsInfoMessage), 113},
                {typeof(global::BattleMechs.Client.Message.ScratchCardsConfigMessage), 114},
                {typeof(global::BattleMechs.Client.Message.ModulesAvailabilityConfig), 115},
                {typeof(global::BattleMechs.Client.Message.CustomParamsMessage), 116},
                {typeof(global::BattleMechs.Client.Message.RangeModifier), 117},
                {typeof(global::BattleMechs.Client.Message.DoneUpgrade), 118},
                {typeof(global::BattleMechs.Client.Message.DronInfoMessage), 119},
                {typeof(global::BattleMechs.Client.Message.DoubleListMessage), 120},
                {typeof(global::BattleMechs.Client.Message.Double2DListMessage), 121},
                {typeof(global::BattleMechs.Client.Message.Equipment), 122},
                {typeof(global::BattleMechs.Client.Message.EquipmentFullTypeMessage), 123},
                {typeof(global::BattleMechs.Client.Message.FullPlayer), 124},
                {typeof(global::BattleMechs.Client.Message.FullTypeMessage), 125},
                {typeof(global::BattleMechs.Client.Message.TimeMessage), 126},
                {typeof(global::BattleMechs.Client.Message.SuggestionMessage), 127},
                {typeof(global::BattleMechs.Client.Message.GarageReward), 128},
                {typeof(global::BattleMechs.Client.Message.ProductListMessage), 129},
                {typeof(global::BattleMechs.Client.Message.NotificationMessage), 130},
                {typeof(global::BattleMechs.Client.Message.Workshop.WorkshopStatusMessage), 131},
                {typeof(global::BattleMechs.Client.Message.GarageMessage), 132},
                {typeof(global::BattleMechs.Client.Message.Identity), 133},
                {typeof(global::BattleMechs.Client.Message.IdWithType), 134},
                {typeof(global::BattleMechs.Client.Message.StringToString), 135},
                {typeof(global::BattleMechs.Client.Message.NetAddress), 136},
                {typeof(global::BattleMechs.Client.Message.MasterServersMessage), 137},
                {typeof(global::BattleMechs.Client.Message.IntToServer), 138},
                {typeof(global::BattleMechs.Client.Message.MechFullTypeMessage), 139},
                {typeof(global::BattleMechs.Client.Message.MechMessage), 140},
                {typeof(global::BattleMechs.Client.Message.SlotsKeyValuePair), 141},
                {typeof(global::BattleMechs.Client.Message.MechRewardMessage), 142},
                {typeof(global::BattleMechs.Client.Message.ProposalRewardMessage), 143},
                {typeof(global::BattleMechs.Client.Message.ProposalMessage), 144},
                {typeof(global::BattleMechs.Client.Message.QuestInfo), 145},
                {typeof(global::BattleMechs.Client.Message.TutorialHighlights), 146},
                {typeof(global::BattleMechs.Client.Message.QuestList), 147},
                {typeof(global::BattleMechs.Client.Message.SystemFullTypeMessage), 148},
                {typeof(global::BattleMechs.Client.Message.UpgradableBean), 149},
                {typeof(global::BattleMechs.Client.Message.UpgradeResponse), 150},
                {typeof(global::BattleMechs.Client.Message.InboxMessage), 151},
                {typeof(global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage), 152},
                {typeof(global::BattleMechs.Client.Message.ProposalItemInfoMessage), 153},
                {typeof(global::BattleMechs.Client.Message.SkinTypeMessage), 154},
                {typeof(global::BattleMechs.Client.Message.FestivalParamsMessage), 155},
                {typeof(global::BattleMechs.Client.Message.FestivalClientSettings), 156},
                {typeof(global::BattleMechs.Client.Message.PriceInfoMessage), 157},
                {typeof(global::BattleMechs.Client.Message.ProductMessage), 158},
                {typeof(global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage), 159},
                {typeof(global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage), 160},
                {typeof(global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage), 161},
                {typeof(global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage), 162},
                {typeof(global::BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessage), 163},
                {typeof(global::BattleMechs.Client.Message.Workshop.WorkshopConstants), 164},
                {typeof(global::BattleMechs.Client.Message.WorkshopMessage), 165},
                {typeof(global::BattleMechs.Client.Message.IdWithDouble), 166}
            };
        }

        /// <summary>
        /// Returns a new formatter instance for exactly the Type t, or null when t has no entry.
        /// The result is typed as object, so a caller needs a cast to the formatter type for t
        /// before using it. Example: typeof(List&lt;IdWithLong&gt;) finds key 18 and yields a
        /// ListFormatter&lt;IdWithLong&gt;; typeof(IdWithLong) finds key 47 and yields an
        /// IdWithLongFormatter; typeof(List&lt;long&gt;) finds no entry and yields null.
        /// </summary>
        internal static object GetFormatter(Type t)
        {
            // Receives the case number from TryGetValue; its value matters only when the lookup
            // succeeds.
            int key;
            // An unknown type ends here with null rather than an exception, so null is the signal
            // that this helper has no formatter for t. A null t never reaches the switch, because
            // Dictionary.TryGetValue throws ArgumentNullException for a null key.
            if (!lookup.TryGetValue(t, out key)) return null;

            // Every case constructs a new object, and nothing here caches formatters, so repeated
            // calls for the same type return distinct instances. The cases run in the same order
            // as the table entries: case N builds the formatter for the type given number N in the
            // static constructor.
            switch (key)
            {
                // Keys 0 to 33 build library formatters for whole collection types. Each
                // formatter's type arguments must match its key's entry exactly; for example, the
                // entry for List<int> with 0 pairs with ListFormatter<int> in this case.
                case 0: return new global::MessagePack.Formatters.ListFormatter<int>();
                case 1: return new global::MessagePack.Formatters.ListFormatter<string>();
                // The list of MechBalance at key 2 and MechBalance itself at key 36 are separate
                // entries. Every message type that appears as a list element or dictionary value
                // in keys 0 to 33 also has its own entry among keys 34 to 166, whereas int, string
                // and double have none.
                case 2: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.balance.MechBalance>();
                case 3: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.balance.EquipBalance>();
                case 4: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.balance.ModuleBalance>();
                case 5: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage>();
                case 6: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Gacha.GarageBadgeMessage>();
                case 7: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.RareItemsDropMessage>();
                case 8: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.RewardItemMessage>();
                case 9: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>();
                case 10: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.ValueWithNameAndUnit>();
                case 11: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams>();
                case 12: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.GameMode.GameModeParams>();
                // The element type is the nested type Equip inside OfferItemMechMessage. Equip has
                // its own formatter at key 92, and the containing OfferItemMechMessage has one at
                // key 93.
                case 13: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemMechMessage.Equip>();
                case 14: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Offer.Item.OfferItemMessage>();
                case 15: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Offer.OfferMessage>();
                case 16: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Popup.PopupMessage>();
                case 17: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Config.ItemColor>();
                // Lists of IdWithLong at 18 and of IdWithInt at 20 resolve independently of the
                // single types IdWithLong (47), IdWithInt (61) and IdWithDouble (166). No entry
                // exists for a list of IdWithDouble, so that type gets null.
                case 18: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.IdWithLong>();
                case 19: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.ButtonSettingsMessage>();
                case 20: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.IdWithInt>();
                // List<double> at key 21 and List<DoubleListMessage> at key 22 are distinct
                // entries: one holds plain numbers, while the other holds message objects whose
                // own formatter is at key 120.
                case 21: return new global::MessagePack.Formatters.ListFormatter<double>();
                case 22: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.DoubleListMessage>();
                case 23: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.NotificationMessage>();
                case 24: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Festival.FestivalInfoMessage>();
                // Key 25 is one of only two dictionary types, both keyed by string; the value type
                // NetAddress has its own entry at 136. Only the exact Dictionary<string,
                // NetAddress> matches, so another IDictionary implementation with the same type
                // arguments finds no entry.
                case 25: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::BattleMechs.Client.Message.NetAddress>();
                case 26: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.MechItemMessage>();
                case 27: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.SlotsKeyValuePair>();
                // Dictionary<string, string> at key 28 is unrelated to the message type
                // StringToString at key 135. Each goes to its own formatter, and the choice
                // depends only on which Type is passed in.
                case 28: return new global::MessagePack.Formatters.DictionaryFormatter<string, string>();
                case 29: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage>();
                case 30: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage>();
                case 31: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage>();
                case 32: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage>();
                // Last of the collection keys. Its element type WorkshopLastOrderMessage is
                // numbered 152, apart from the other Workshop element types at 159 to 162, because
                // numbers follow the order of the table rather than namespaces.
                case 33: return new global::MessagePack.Formatters.ListFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage>();
                // From key 34 on, each case builds a formatter from
                // GeneratedSerializers.Formatters whose namespace repeats the message type's
                // namespace and whose class name is the type name plus Formatter. For example,
                // BattleMechs.Client.Message.UpgradeType at key 34 maps to
                // GeneratedSerializers.Formatters.BattleMechs.Client.Message.UpgradeTypeFormatter.
                case 34: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.UpgradeTypeFormatter();
                case 35: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Popup.PopupStyleFormatter();
                // The lowercase balance namespace segment is used as it stands in both the message
                // types and the formatter namespace for keys 36 to 41.
                case 36: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.balance.MechBalanceFormatter();
                case 37: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.balance.EffectStatsMessageFormatter();
                case 38: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.balance.EquipBalanceFormatter();
                case 39: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.balance.ModuleBalanceFormatter();
                case 40: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.balance.BalanceDataFormatter();
                case 41: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.balance.BalanceMessageFormatter();
                case 42: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ButtonSettingsMessageFormatter();
                // AChestRewardMessage at 43 and ChestRewardMessage at 63 are separate entries with
                // separate formatters. Because matching is by exact Type, asking for one never
                // yields the other's formatter.
                case 43: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest.AChestRewardMessageFormatter();
                case 44: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.VideoAdStateMessageFormatter();
                case 45: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest.RegularChestInfoLiteFormatter();
                case 46: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.AnalyticBundleFormatter();
                // IdWithLong at key 47 is also the element type of the list at key 18, so both the
                // single value and the list form are covered.
                case 47: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.IdWithLongFormatter();
                case 48: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest.RegularChestStatusMessageFormatter();
                case 49: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest.BattleChestInfoLiteFormatter();
                case 50: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Config.HUDMessageFormatter();
                // HUDMessageParam at 51 and its String and Boolean variants at 52 and 53 each have
                // their own key. The formatter chosen depends only on which of these Types the
                // caller passes, because GetFormatter sees nothing but the Type.
                case 51: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Config.HUDMessageParamFormatter();
                case 52: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Config.HUDMessageParamStringFormatter();
                case 53: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Config.HUDMessageParamBooleanFormatter();
                case 54: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.DivisionLiteMessageFormatter();
                case 55: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.DateRangeWithIdFormatter();
                case 56: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ExternalLinksFormatter();
                case 57: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Festival.FestivalInfoMessageFormatter();
                case 58: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.Reward.ContentItemInfoFormatter();
                // GachaRewardMessage at 59 comes directly after ContentItemInfo at 58, and their
                // list forms sit at keys 5 and 9. If an entry moves to a different number, its
                // case here must move with it.
                case 59: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessageFormatter();
                case 60: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.MonopolyContainerSettingsFormatter();
                case 61: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.IdWithIntFormatter();
                case 62: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.LotteryLabelMessageFormatter();
                case 63: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest.ChestRewardMessageFormatter();
                case 64: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest.WalletUpdateMessageFormatter();
                case 65: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.GarageBadgeMessageFormatter();
                case 66: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.HappeningViewSettingsFormatter();
                case 67: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.Reward.CommonRewardMessageFormatter();
                case 68: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.DropItemFormatter();
                case 69: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.RareItemsDropMessageFormatter();
                case 70: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.AllRareDropMessageFormatter();
                case 71: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.GarageBadgesSettingsFormatter();
                // GarageBadgesSettings (71), PermaGachaBonusSettings (72) and GachaClientSettings
                // (73) have consecutive keys in the table, and their cases must stay in that same
                // order and numbering.
                case 72: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.PermaGachaBonusSettingsFormatter();
                case 73: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.GachaClientSettingsFormatter();
                case 74: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.RewardItemMessageFormatter();
                case 75: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.GachaContainerSettingsFormatter();
                case 76: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.MechItemMessageFormatter();
                case 77: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ValueWithNameAndUnitFormatter();
                case 78: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ModuleProtoMessageFormatter();
                // Offerwall and Offer are different namespaces. The formatter for
                // OfferWallResponseMessage therefore sits under the Offerwall formatter namespace,
                // not the Offer one.
                case 79: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offerwall.OfferWallResponseMessageFormatter();
                case 80: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Item.OfferItemShardsMessageFormatter();
                case 81: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Item.OfferItemBuffsMessageFormatter();
                case 82: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.PlayerModuleMessageFormatter();
                // PlayerWalletState lives in the Player namespace, and its formatter follows the
                // same namespace rule, so it sits under the Player formatter namespace.
                case 83: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Player.PlayerWalletStateFormatter();
                case 84: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ShardInfoFormatter();
                case 85: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ModeParamsFormatter();
                // ModeParams (85) and ModeParamsMessage (86) in the Message namespace are separate
                // from GameModeParams (87) in GameMode. Types with similar names do not share
                // formatters here.
                case 86: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ModeParamsMessageFormatter();
                case 87: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.GameMode.GameModeParamsFormatter();
                case 88: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.GameMode.GameModeQueueParamsFormatter();
                case 89: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.GameMode.GameModeQueueParamsMessageFormatter();
                case 90: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Item.OfferItemCurrencyMessageFormatter();
                case 91: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Item.OfferItemEquipMessageFormatter();
                // For the nested type OfferItemMechMessage.Equip, the formatter class joins the
                // outer and inner names with an underscore, giving
                // OfferItemMechMessage_EquipFormatter, while the table entry at key 92 uses the
                // dotted nested type.
                case 92: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Item.OfferItemMechMessage_EquipFormatter();
                case 93: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Item.OfferItemMechMessageFormatter();
                case 94: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Item.OfferItemPremiumMessageFormatter();
                // OfferItemMessage at 95 is listed separately from the item types at 80, 81, 90,
                // 91, 93 and 94. The list at key 14 is built only for OfferItemMessage, so a list
                // of OfferItemEquipMessage, for example, finds no entry.
                case 95: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Item.OfferItemMessageFormatter();
                case 96: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Price.OfferPriceVirtualMessageFormatter();
                case 97: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Price.OfferPriceRealMessageFormatter();
                // OfferPriceMessage at 98 has its own formatter next to OfferPriceVirtualMessage
                // (96) and OfferPriceRealMessage (97). Which one is used is fixed by the Type
                // requested.
                case 98: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.Price.OfferPriceMessageFormatter();
                // OfferMessage at key 99 is also the element type of the list at key 15, and
                // OfferListMessage is a separate entry at 102.
                case 99: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.OfferMessageFormatter();
                case 100: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Popup.PopupArtFormatter();
                case 101: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Popup.PopupMessageFormatter();
                case 102: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Offer.OfferListMessageFormatter();
                case 103: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.RewardItemsMessageFormatter();
                case 104: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ProductLiteMessageFormatter();
                // AbstractMessage at 105 gets a formatter like any other entry, because the table
                // makes no distinction for base types. A type that derives from it and has no
                // entry of its own still gets null.
                case 105: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.AbstractMessageFormatter();
                case 106: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.AllTypesMessageFormatter();
                case 107: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.BadgeResponseMessageFormatter();
                case 108: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Config.ItemColorFormatter();
                case 109: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.BeanWithIdFormatter();
                case 110: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.BotGameDamageModifiersFormatter();
                case 111: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ConfigIntRangeFormatter();
                case 112: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.HangarPresetsConfigFormatter();
                case 113: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ShardsInfoMessageFormatter();
                case 114: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ScratchCardsConfigMessageFormatter();
                case 115: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ModulesAvailabilityConfigFormatter();
                case 116: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.CustomParamsMessageFormatter();
                case 117: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.RangeModifierFormatter();
                case 118: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.DoneUpgradeFormatter();
                case 119: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.DronInfoMessageFormatter();
                // DoubleListMessage (120) and Double2DListMessage (121) each have a formatter, but
                // only DoubleListMessage also appears as a list element, at key 22.
                case 120: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.DoubleListMessageFormatter();
                case 121: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Double2DListMessageFormatter();
                case 122: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.EquipmentFormatter();
                case 123: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.EquipmentFullTypeMessageFormatter();
                case 124: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.FullPlayerFormatter();
                case 125: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.FullTypeMessageFormatter();
                case 126: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.TimeMessageFormatter();
                case 127: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.SuggestionMessageFormatter();
                case 128: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.GarageRewardFormatter();
                case 129: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ProductListMessageFormatter();
                case 130: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.NotificationMessageFormatter();
                // WorkshopStatusMessage is in the Workshop namespace although its number, 131,
                // sits among Message-namespace types; the formatter namespace still follows the
                // type's own namespace.
                case 131: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop.WorkshopStatusMessageFormatter();
                case 132: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.GarageMessageFormatter();
                case 133: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.IdentityFormatter();
                case 134: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.IdWithTypeFormatter();
                case 135: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.StringToStringFormatter();
                // NetAddress at 136 is the value type of the dictionary at key 25, so a single
                // address and a string-keyed map of addresses resolve to different formatters.
                case 136: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.NetAddressFormatter();
                case 137: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.MasterServersMessageFormatter();
                case 138: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.IntToServerFormatter();
                case 139: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.MechFullTypeMessageFormatter();
                case 140: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.MechMessageFormatter();
                case 141: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.SlotsKeyValuePairFormatter();
                case 142: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.MechRewardMessageFormatter();
                case 143: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ProposalRewardMessageFormatter();
                case 144: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ProposalMessageFormatter();
                case 145: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.QuestInfoFormatter();
                case 146: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.TutorialHighlightsFormatter();
                case 147: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.QuestListFormatter();
                case 148: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.SystemFullTypeMessageFormatter();
                case 149: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.UpgradableBeanFormatter();
                case 150: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.UpgradeResponseFormatter();
                case 151: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.InboxMessageFormatter();
                // WorkshopLastOrderMessage at 152 is the element type of the list at key 33. Its
                // number is unrelated to the other Workshop element types, which sit at 159 to
                // 162.
                case 152: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessageFormatter();
                case 153: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ProposalItemInfoMessageFormatter();
                case 154: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.SkinTypeMessageFormatter();
                case 155: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.FestivalParamsMessageFormatter();
                case 156: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.FestivalClientSettingsFormatter();
                case 157: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.PriceInfoMessageFormatter();
                case 158: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.ProductMessageFormatter();
                case 159: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessageFormatter();
                case 160: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop.WorkshopComponentMessageFormatter();
                case 161: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessageFormatter();
                case 162: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessageFormatter();
                case 163: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessageFormatter();
                case 164: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop.WorkshopConstantsFormatter();
                // WorkshopMessage at 165 is in the Message namespace itself, not in Workshop, so
                // its formatter sits directly under the Message formatter namespace rather than
                // under Workshop.
                case 165: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.WorkshopMessageFormatter();
                // Key 166 is the highest. A type added to the table should take 167 and get a case
                // here; otherwise its lookup finds a key that falls through to default.
                case 166: return new GeneratedSerializers.Formatters.BattleMechs.Client.Message.IdWithDoubleFormatter();
                // Reached only when a table key has no matching case. It returns null like the
                // unknown-type path after TryGetValue, so to a caller a missing case looks the
                // same as an unsupported type.
                default: return null;
            }
        }
    }
}
