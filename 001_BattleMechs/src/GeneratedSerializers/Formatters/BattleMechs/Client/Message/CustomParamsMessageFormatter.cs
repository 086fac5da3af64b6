/*
 * Converts a CustomParamsMessage to and from a MessagePack map of 134 pairs, each keyed by a
 * member name as a string. The constructor fills two parallel tables indexed 0 to 133. Deserialize
 * uses only the automaton that maps key bytes to an index, and Serialize uses only the pre-encoded
 * key bytes. Serialize writes every member in index order. Deserialize accepts pairs in any order,
 * skips keys it does not know and leaves absent members at their type defaults. An index must name
 * the same member in both tables, in the Serialize sequence and in the Deserialize switch, or
 * values land under the wrong names.
 */
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    /// <summary>
    /// An instance holds only the two read-only tables built by its constructor. Serialize and
    /// Deserialize keep all per-call progress in locals and in their offset arguments, never in
    /// fields. Members of nested or collection types are not encoded here but handed to formatters
    /// obtained from the resolver passed into each call. That resolver must be able to supply a
    /// formatter for every such type, in both directions.
    /// </summary>
    public sealed class CustomParamsMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.CustomParamsMessage>
    {
        /// <summary>
        /// Maps the UTF-8 bytes of each key name to its member index, so Deserialize can match an
        /// incoming key without first decoding it into a string. Matching compares bytes exactly. A
        /// key that differs only in letter case, such as maxlevel instead of maxLevel, finds
        /// nothing and its value is skipped as unknown.
        /// </summary>
        readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds, for each index, the complete MessagePack string encoding of the key, header
        /// included, ready to be copied into the output. Position n here must carry the same name
        /// as value n in the dictionary. Serialize picks keys purely by position, so a mismatch
        /// would write a wrong name above a value without any error.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        /// <summary>
        /// Builds both key tables once per instance, and nothing changes them afterwards. Because
        /// all names are encoded and indexed here, Serialize and Deserialize never encode or hash
        /// key names while they run.
        /// </summary>
        public CustomParamsMessageFormatter()
        {
            // These indices are the contract with the switch in Deserialize: each number selects
            // the case that reads and stores one member. They run from 0 to 133 with no gaps or
            // repeats. Adding a member needs five matching edits: a name here, its encoded bytes
            // at the same position below, a new case, a new pair in Serialize, and a higher count
            // in the map header.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
            {
                { "VisibleCaptureZonesEnabled", 0 },
                { "minPlayerCount", 1 },
                { "maxPlayerCount", 2 },
                { "matchPlayersInterval", 3 },
                { "maxLevel", 4 },
                { "minLevelRange", 5 },
                { "maxLevelRange", 6 },
                { "playerCountStep", 7 },
                { "maxWaitTime", 8 },
                { "newGroupMatchingDelay", 9 },
                { "matchedConfirmationTimeout", 10 },
                { "reconnectionInterval", 11 },
                { "reconnectionOnFailInterval", 12 },
                { "serverIndex", 13 },
                { "premiumPopupRepeat", 14 },
                { "isOldMatching", 15 },
                { "premiumPopupLevel", 16 },
                { "premiumPercentage", 17 },
                { "premium499cDays", 18 },
                { "premium999cDays", 19 },
                { "maxGamesWithBots", 20 },
                { "BotMultikillEnabled", 21 },
                { "renamePriceHard", 22 },
                { "maxQuestAdditionalCount", 23 },
                { "maxQuestFreeSkips", 24 },
                { "botWaitTimings", 25 },
                { "scoresDecreaseDeltas", 26 },
                { "locations", 27 },
                { "gameMaxOpenTimeMillis", 28 },
                { "notShowQuestsButton", 29 },
                { "notShowLabButton", 30 },
                { "questsAvailableSince", 31 },
                { "laboratoryAvailableSince", 32 },
                { "suggestionsAvailableSince", 33 },
                { "platoonAvailableSince", 34 },
                { "eventsAvailableSince", 35 },
                { "tutorialQuestsEnabled", 36 },
                { "newYear", 37 },
                { "mtsPromoBattles", 38 },
                { "disableChat", 39 },
                { "minNameLength", 40 },
                { "maxNameLength", 41 },
                { "premiumProlongateThreshold", 42 },
                { "clansDisabled", 43 },
                { "ClanGiftUiAvailableAfterMinutes", 44 },
                { "RecommendedClansPosition", 45 },
                { "newMatchMaking", 46 },
                { "speedHackClientBarrier", 47 },
                { "speedHackAllowedInaccuracy", 48 },
                { "birthdayEventSocialFb", 49 },
                { "birthdayEventSocialVk", 50 },
                { "birthdayEventSocialLobi", 51 },
                { "battleInClanHard", 52 },
                { "battleInSquadHard", 53 },
                { "lowEndMobileMinQualityLevel", 54 },
                { "disabledMatchesWithPlayersBeforeBots", 55 },
                { "botGameDamageModifiers", 56 },
                { "botStartDelay", 57 },
                { "BotTeamDestructionTimeout", 58 },
                { "testFeedbackUrl", 59 },
                { "nDayWinSoft", 60 },
                { "showNDayBonusBarFromLevel", 61 },
                { "showNDayBonusBarToLevel", 62 },
                { "showNDayBonusTimerFromLevel", 63 },
                { "showNDayBonusTimerToLevel", 64 },
                { "noRobotsViewModePrompt", 65 },
                { "itemsSaleEnabled", 66 },
                { "disableIpv6Fixes", 67 },
                { "duelEnabled", 68 },
                { "duelAvailableSinceLevel", 69 },
                { "duelInviteMinTimeToShow", 70 },
                { "skinsEnabled", 71 },
                { "GarageBadgesSettings", 72 },
                { "disableShare", 73 },
                { "leaguesUIDisabled", 74 },
                { "newsFromLevel", 75 },
                { "battleMapsWithBots", 76 },
                { "newNotificationsClientVersion", 77 },
                { "showTutorial", 78 },
                { "ShowPreloaderTutorial", 79 },
                { "SevenDaysActivityScoresEnabled", 80 },
                { "useLegacyProducts", 81 },
                { "alwaysShowContactButton", 82 },
                { "offerFeatureEnabled", 83 },
                { "helpdesk", 84 },
                { "playerFacebookNameShowToAll", 85 },
                { "GameModeQueues", 86 },
                { "skipUpgradeTime", 87 },
                { "skipUpgradeHard", 88 },
                { "LegalUrl", 89 },
                { "LeagueAvailableSinceLevel", 90 },
                { "NewBotsMatching", 91 },
                { "UsePhotonInboxApiV2", 92 },
                { "HangarPresetsConfig", 93 },
                { "ServerBalanceDataEnabled", 94 },
                { "ShardsFeatureEnabled", 95 },
                { "ShardsInfoMessage", 96 },
                { "RankColors", 97 },
                { "RankSymbolColors", 98 },
                { "ItemPromotionEnabled", 99 },
                { "VideoAdEnabled", 100 },
                { "RegularChestsEnabled", 101 },
                { "BattleChestsEnabled", 102 },
                { "HudParameters", 103 },
                { "AutospawnDurationSec", 104 },
                { "AutospawnForResurrectionTokens", 105 },
                { "ClanLeagueToQuestNumber", 106 },
                { "ClanParticipantMinLevel", 107 },
                { "ClanLeagueEnabled", 108 },
                { "ClanQuestsEnabled", 109 },
                { "ReconnectBeforeFinishSec", 110 },
                { "SkirmishDescription", 111 },
                { "ScratchCardsConfigMessage", 112 },
                { "WorkshopConversionEnabled", 113 },
                { "Workshop20Enabled", 114 },
                { "WorkshopActivateLevel", 115 },
                { "WorkshopFastPurchaseEnabled", 116 },
                { "WorkshopSkipUpgradeTime", 117 },
                { "WorkshopSkipUpgradeHard", 118 },
                { "BuffFeatureAvailable", 119 },
                { "BuffAvailableFromLevel", 120 },
                { "BuffNotificationEnabled", 121 },
                { "UpgradeRushLevel", 122 },
                { "UpgradeRushEnabled", 123 },
                { "Premium20Enabled", 124 },
                { "UpgradeRushTo", 125 },
                { "MinimalHP", 126 },
                { "ModulesAvailabilityConfig", 127 },
                { "ModulesActivateForHardEnabled", 128 },
                { "ButtonSettings", 129 },
                { "BattleUIShowNicknameIcon", 130 },
                { "BattleUIShowCornerIcon", 131 },
                { "BattleUIEffectsPriorities", 132 },
                { "OfferWallAvailable", 133 },
            };

            // GetEncodedStringBytes returns a header followed by the UTF-8 text. maxLevel has 8
            // ASCII letters, which fit the one-byte fixstr header used for up to 31 bytes, so its
            // entry is 9 bytes. ClanGiftUiAvailableAfterMinutes has 31 letters, right at that
            // limit, and still takes 32 bytes. disabledMatchesWithPlayersBeforeBots has 36
            // letters, so it needs a 2-byte str8 header, 38 bytes in total. The order of entries
            // must mirror the dictionary above.
            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("VisibleCaptureZonesEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("minPlayerCount"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxPlayerCount"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("matchPlayersInterval"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("minLevelRange"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxLevelRange"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("playerCountStep"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxWaitTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("newGroupMatchingDelay"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("matchedConfirmationTimeout"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("reconnectionInterval"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("reconnectionOnFailInterval"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("serverIndex"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("premiumPopupRepeat"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("isOldMatching"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("premiumPopupLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("premiumPercentage"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("premium499cDays"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("premium999cDays"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxGamesWithBots"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BotMultikillEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("renamePriceHard"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxQuestAdditionalCount"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxQuestFreeSkips"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("botWaitTimings"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("scoresDecreaseDeltas"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("locations"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("gameMaxOpenTimeMillis"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("notShowQuestsButton"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("notShowLabButton"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("questsAvailableSince"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("laboratoryAvailableSince"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("suggestionsAvailableSince"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("platoonAvailableSince"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("eventsAvailableSince"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("tutorialQuestsEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("newYear"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("mtsPromoBattles"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("disableChat"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("minNameLength"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("maxNameLength"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("premiumProlongateThreshold"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("clansDisabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ClanGiftUiAvailableAfterMinutes"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("RecommendedClansPosition"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("newMatchMaking"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("speedHackClientBarrier"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("speedHackAllowedInaccuracy"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("birthdayEventSocialFb"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("birthdayEventSocialVk"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("birthdayEventSocialLobi"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("battleInClanHard"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("battleInSquadHard"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("lowEndMobileMinQualityLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("disabledMatchesWithPlayersBeforeBots"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("botGameDamageModifiers"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("botStartDelay"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BotTeamDestructionTimeout"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("testFeedbackUrl"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("nDayWinSoft"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("showNDayBonusBarFromLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("showNDayBonusBarToLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("showNDayBonusTimerFromLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("showNDayBonusTimerToLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("noRobotsViewModePrompt"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("itemsSaleEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("disableIpv6Fixes"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("duelEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("duelAvailableSinceLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("duelInviteMinTimeToShow"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("skinsEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("GarageBadgesSettings"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("disableShare"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("leaguesUIDisabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("newsFromLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("battleMapsWithBots"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("newNotificationsClientVersion"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("showTutorial"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ShowPreloaderTutorial"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("SevenDaysActivityScoresEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("useLegacyProducts"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("alwaysShowContactButton"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("offerFeatureEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("helpdesk"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("playerFacebookNameShowToAll"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("GameModeQueues"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("skipUpgradeTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("skipUpgradeHard"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("LegalUrl"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("LeagueAvailableSinceLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("NewBotsMatching"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("UsePhotonInboxApiV2"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("HangarPresetsConfig"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ServerBalanceDataEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardsFeatureEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardsInfoMessage"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("RankColors"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("RankSymbolColors"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ItemPromotionEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("VideoAdEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("RegularChestsEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BattleChestsEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("HudParameters"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("AutospawnDurationSec"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("AutospawnForResurrectionTokens"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ClanLeagueToQuestNumber"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ClanParticipantMinLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ClanLeagueEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ClanQuestsEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ReconnectBeforeFinishSec"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("SkirmishDescription"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ScratchCardsConfigMessage"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("WorkshopConversionEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Workshop20Enabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("WorkshopActivateLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("WorkshopFastPurchaseEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("WorkshopSkipUpgradeTime"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("WorkshopSkipUpgradeHard"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BuffFeatureAvailable"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BuffAvailableFromLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BuffNotificationEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("UpgradeRushLevel"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("UpgradeRushEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Premium20Enabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("UpgradeRushTo"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("MinimalHP"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ModulesAvailabilityConfig"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ModulesActivateForHardEnabled"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ButtonSettings"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BattleUIShowNicknameIcon"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BattleUIShowCornerIcon"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("BattleUIEffectsPriorities"),
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("OfferWallAvailable"),
            };
        }

        /// <summary>
        /// Writes value into bytes starting at offset and returns the number of bytes written; the
        /// caller adds that number to its own offset. bytes is passed by ref because the
        /// MessagePackBinary writers enlarge the buffer when it runs short and hand back the larger
        /// array. A caller must therefore keep using the array it gets back, not one it held before
        /// the call. Every member that is not a bool, int, long or double goes through a formatter
        /// taken from formatterResolver.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.CustomParamsMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null message becomes a single nil marker instead of a map. Deserialize checks for
            // that marker before it looks for a map header.
            if (value == null)
            {
                // WriteNil returns its own size, one byte, and that is the value this method
                // returns for null.
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            // Kept so the total can be computed at the end as offset minus startOffset, however
            // many writers moved offset in between.
            var startOffset = offset;
            // The count must equal the number of key/value pairs that follow, 134 here, because a
            // reader relies on it to know how many pairs to read. 134 is more than the 15 a fixmap
            // can hold, so the header is a map16: one marker byte plus a two-byte count, 3 bytes
            // in all.
            offset += global::MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 134);
            // Each pair is written key first, then value, and that order is what a reader expects.
            // WriteRaw copies the stored key bytes unchanged. VisibleCaptureZonesEnabled has 26
            // letters, so this key is a 27-byte fixstr.
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // A boolean is one marker byte for true or false, so this whole pair costs 27 + 1 = 28
            // bytes.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.VisibleCaptureZonesEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // WriteInt32 picks the smallest integer form that fits. A count of 4 takes one byte as
            // a positive fixint. 200 needs a uint8 marker plus one byte, 2 bytes. 300 needs a
            // uint16 marker plus two bytes, 3 bytes. -1 is a single negative fixint byte, while
            // -33 falls outside that range and takes an int8 form of 2 bytes.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.minPlayerCount);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            // The minimum and maximum player counts are written as two independent ints. Nothing
            // here checks that the first does not exceed the second, so any pair of values
            // round-trips unchanged.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.maxPlayerCount);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            // WriteDouble always emits the full float64 form, one marker and eight bytes, 9 bytes
            // whatever the value. A 0.0 interval therefore costs as much as any other.
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.matchPlayersInterval);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            // maxLevel is an ordinary int; with its 9-byte key and a value such as 30 encoded as
            // one fixint byte, the pair takes 10 bytes.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.maxLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.minLevelRange);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.maxLevelRange);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            // playerCountStep goes through the same compact integer path; a value of 0 is one
            // byte, so small steps add little to the message.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.playerCountStep);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            // The five double members at indices 8 to 12 are written the same way. Each value
            // takes 9 bytes, so these five values alone account for 45 bytes regardless of what
            // they hold.
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.maxWaitTime);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.newGroupMatchingDelay);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.matchedConfirmationTimeout);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.reconnectionInterval);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
            // reconnectionOnFailInterval has a 26-letter name, so its key is 27 bytes; with the
            // 9-byte double this single pair is 36 bytes.
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.reconnectionOnFailInterval);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);
            // serverIndex is written as an int like the counts above; its 11-letter key is 12
            // bytes, and a value of 0 adds one more.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.serverIndex);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[14]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.premiumPopupRepeat);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[15]);
            // Booleans scattered among the ints, such as isOldMatching here, use the same one-byte
            // encoding; their position is fixed only by index, not by type.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.isOldMatching);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[16]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.premiumPopupLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[17]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.premiumPercentage);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[18]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.premium499cDays);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[19]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.premium999cDays);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[20]);
            // maxGamesWithBots is the last of the int run started at index 16; from index 21 the
            // types change again, so each WriteX call must keep matching the member's declared
            // type.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.maxGamesWithBots);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[21]);
            // BotMultikillEnabled has 19 letters, giving a 20-byte key; with the one-byte boolean
            // the pair is 21 bytes.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.BotMultikillEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[22]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.renamePriceHard);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[23]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.maxQuestAdditionalCount);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[24]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.maxQuestFreeSkips);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[25]);
            // Members of reference or custom types go through the resolver. GetFormatterWithVerify
            // throws when the resolver has no formatter for the type. A resolver without an int[]
            // formatter therefore makes this call fail partway, after the earlier pairs are
            // already in the buffer. The nested formatter writes at offset and returns its own
            // byte count, exactly like the primitive writers.
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.botWaitTimings, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[26]);
            // How Collection<int> is encoded, including what is written when the member is null,
            // is decided by the formatter the resolver returns for that type, not by this method.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Serialize(ref bytes, offset, value.scoresDecreaseDeltas, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[27]);
            // locations uses the Collection<string> formatter; the same type appears again at
            // index 76, and each use resolves its formatter separately.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.locations, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[28]);
            // gameMaxOpenTimeMillis has a 21-letter name, a 22-byte key. Its value is an int, so
            // whatever count it holds must already fit in the int range before it is written.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.gameMaxOpenTimeMillis);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[29]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.notShowQuestsButton);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[30]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.notShowLabButton);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[31]);
            // The members at indices 31 to 35 are plain ints written back to back. The wire
            // carries only numbers, so whatever they mean must be agreed between the code that
            // fills them and the code that reads them.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.questsAvailableSince);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[32]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.laboratoryAvailableSince);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[33]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.suggestionsAvailableSince);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[34]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.platoonAvailableSince);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[35]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.eventsAvailableSince);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[36]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.tutorialQuestsEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[37]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.newYear);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[38]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.mtsPromoBattles);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[39]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.disableChat);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[40]);
            // minNameLength and maxNameLength are written independently, and nothing here keeps
            // the minimum at or below the maximum, so any pair of values survives a round trip as
            // given.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.minNameLength);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[41]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.maxNameLength);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[42]);
            // premiumProlongateThreshold has 26 letters, a 27-byte key, followed by the compact
            // int encoding of its value.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.premiumProlongateThreshold);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[43]);
            // clansDisabled is one of several negated flags; it is written exactly as stored, so
            // true here means true on the reading side with no inversion.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.clansDisabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[44]);
            // ClanGiftUiAvailableAfterMinutes is the longest key that still fits a fixstr: 31
            // letters, 32 bytes. One more letter would switch it to the 2-byte str8 header.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ClanGiftUiAvailableAfterMinutes);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[45]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.RecommendedClansPosition);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[46]);
            // newMatchMaking is written as a boolean and read back by case 46; changing its type
            // would require changing both this writer and that case.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.newMatchMaking);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[47]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.speedHackClientBarrier);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[48]);
            // speedHackAllowedInaccuracy is the last double before index 126. Its 27-byte key and
            // 9-byte value make a 36-byte pair.
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.speedHackAllowedInaccuracy);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[49]);
            // The string formatter writes nil for a null string and otherwise a length-prefixed
            // UTF-8 string. The reading side turns nil back into null, so a null member
            // round-trips as null.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.birthdayEventSocialFb, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[50]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.birthdayEventSocialVk, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[51]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.birthdayEventSocialLobi, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[52]);
            // battleInClanHard and battleInSquadHard are written as two separate ints at indices
            // 52 and 53; the order must stay the same as their dictionary indices.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.battleInClanHard);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[53]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.battleInSquadHard);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[54]);
            // lowEndMobileMinQualityLevel has 27 letters, a 28-byte key, and a compact int value.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.lowEndMobileMinQualityLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[55]);
            // disabledMatchesWithPlayersBeforeBots has the longest key of all, 36 letters in a
            // 38-byte str8 encoding, followed by one boolean byte: 39 bytes for one flag.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.disabledMatchesWithPlayersBeforeBots);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[56]);
            // BotGameDamageModifiers is written by its own formatter inside this map, so its bytes
            // form one complete value here. The reading side can therefore read it, or skip it as
            // a unit, without knowing its layout.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.BotGameDamageModifiers>().Serialize(ref bytes, offset, value.botGameDamageModifiers, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[57]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.botStartDelay);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[58]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.BotTeamDestructionTimeout);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[59]);
            // testFeedbackUrl is a string like the others; the text is written as given, with no
            // checks on its content.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.testFeedbackUrl, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[60]);
            // nDayWinSoft uses the Collection<int> formatter, the same type as
            // scoresDecreaseDeltas at index 26.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Serialize(ref bytes, offset, value.nDayWinSoft, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[61]);
            // The four ints at indices 61 to 64 form From/To pairs by name only. As with the name
            // lengths, no relation between a From and its To is enforced here.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.showNDayBonusBarFromLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[62]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.showNDayBonusBarToLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[63]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.showNDayBonusTimerFromLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[64]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.showNDayBonusTimerToLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[65]);
            // ConfigIntRange is written through the resolver as one nested value at index 65; its
            // internal layout is up to its formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ConfigIntRange>().Serialize(ref bytes, offset, value.noRobotsViewModePrompt, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[66]);
            // The three flags at indices 66 to 68 are written consecutively, each as a one-byte
            // boolean after its key.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.itemsSaleEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[67]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.disableIpv6Fixes);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[68]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.duelEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[69]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.duelAvailableSinceLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[70]);
            // duelInviteMinTimeToShow is an int; the unit of the number is not recorded on the
            // wire.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.duelInviteMinTimeToShow);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[71]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.skinsEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[72]);
            // GarageBadgesSettings comes from the Gacha namespace and, like every nested type,
            // needs its formatter from the same resolver in both directions.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Gacha.GarageBadgesSettings>().Serialize(ref bytes, offset, value.GarageBadgesSettings, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[73]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.disableShare);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[74]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.leaguesUIDisabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[75]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.newsFromLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[76]);
            // battleMapsWithBots shares the Collection<string> formatter type with locations at
            // index 27.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.battleMapsWithBots, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[77]);
            // newNotificationsClientVersion is declared as a bool despite its name, and is written
            // and read as one.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.newNotificationsClientVersion);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[78]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.showTutorial);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[79]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.ShowPreloaderTutorial);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[80]);
            // SevenDaysActivityScoresEnabled has 30 letters, so its key is a 31-byte fixstr, just
            // under the 31-letter limit.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.SevenDaysActivityScoresEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[81]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.useLegacyProducts);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[82]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.alwaysShowContactButton);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[83]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.offerFeatureEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[84]);
            // helpdesk is written through the string formatter; null is written as nil.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.helpdesk, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[85]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.playerFacebookNameShowToAll);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[86]);
            // GameModeQueueParamsMessage is written as a single nested value; its own member count
            // and layout do not affect the 134 pairs of this map.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.GameMode.GameModeQueueParamsMessage>().Serialize(ref bytes, offset, value.GameModeQueues, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[87]);
            // skipUpgradeTime and skipUpgradeHard, indices 87 and 88, both use Collection<int>.
            // WorkshopSkipUpgradeTime and WorkshopSkipUpgradeHard at 117 and 118 use the same type
            // and are written the same way.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Serialize(ref bytes, offset, value.skipUpgradeTime, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[88]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Serialize(ref bytes, offset, value.skipUpgradeHard, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[89]);
            // LegalUrl is written as a string, so null round-trips as nil.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.LegalUrl, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[90]);
            // LeagueAvailableSinceLevel is an int and is read back by case 90.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.LeagueAvailableSinceLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[91]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.NewBotsMatching);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[92]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.UsePhotonInboxApiV2);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[93]);
            // HangarPresetsConfig is written through the resolver, like every non-primitive
            // member.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.HangarPresetsConfig>().Serialize(ref bytes, offset, value.HangarPresetsConfig, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[94]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.ServerBalanceDataEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[95]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.ShardsFeatureEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[96]);
            // ShardsInfoMessage is a nested message type written as one value;
            // ShardsFeatureEnabled just before it is a separate boolean, and the two are not tied
            // together here.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ShardsInfoMessage>().Serialize(ref bytes, offset, value.ShardsInfoMessage, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[97]);
            // The resolver's List formatter writes nil for a null list. Otherwise it writes an
            // array header with the element count, then each ItemColor through that element type's
            // formatter. RankColors and RankSymbolColors use the same formatter type.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Config.ItemColor>>().Serialize(ref bytes, offset, value.RankColors, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[98]);
            // RankSymbolColors is written independently of RankColors, so the two lists may have
            // different lengths.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Config.ItemColor>>().Serialize(ref bytes, offset, value.RankSymbolColors, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[99]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.ItemPromotionEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[100]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.VideoAdEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[101]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.RegularChestsEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[102]);
            // The four flags at indices 99 to 102 are written back to back, one byte each after
            // their keys.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.BattleChestsEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[103]);
            // HUDMessage from the Config namespace is written as one nested value under the key
            // HudParameters.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Config.HUDMessage>().Serialize(ref bytes, offset, value.HudParameters, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[104]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.AutospawnDurationSec);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[105]);
            // AutospawnForResurrectionTokens has 30 letters, a 31-byte key, then one boolean byte.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.AutospawnForResurrectionTokens);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[106]);
            // List<IdWithLong> is written by the list formatter with each IdWithLong through its
            // own formatter; it differs from BattleUIEffectsPriorities at index 132, which uses
            // IdWithInt.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.ClanLeagueToQuestNumber, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[107]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ClanParticipantMinLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[108]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.ClanLeagueEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[109]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.ClanQuestsEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[110]);
            // ReconnectBeforeFinishSec is an int; the number is stored as is.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ReconnectBeforeFinishSec);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[111]);
            // SkirmishDescription is a string and is written through the string formatter.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.SkirmishDescription, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[112]);
            // ScratchCardsConfigMessage is a nested message, written as a single value.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ScratchCardsConfigMessage>().Serialize(ref bytes, offset, value.ScratchCardsConfigMessage, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[113]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.WorkshopConversionEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[114]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.Workshop20Enabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[115]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.WorkshopActivateLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[116]);
            // WorkshopFastPurchaseEnabled has 27 letters, a 28-byte key, then one boolean byte.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.WorkshopFastPurchaseEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[117]);
            // WorkshopSkipUpgradeTime and WorkshopSkipUpgradeHard reuse the Collection<int>
            // formatter type already used at indices 87 and 88.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Serialize(ref bytes, offset, value.WorkshopSkipUpgradeTime, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[118]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Serialize(ref bytes, offset, value.WorkshopSkipUpgradeHard, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[119]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.BuffFeatureAvailable);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[120]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.BuffAvailableFromLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[121]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.BuffNotificationEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[122]);
            // UpgradeRushLevel is written as an int, while UpgradeRushTo at index 125 is a long,
            // so the two use different writers.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.UpgradeRushLevel);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[123]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.UpgradeRushEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[124]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.Premium20Enabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[125]);
            // UpgradeRushTo is the only long member. WriteInt64 also uses the shortest form, so 10
            // takes one byte, while 5,000,000,000 exceeds the uint32 range and takes a uint64 form
            // of 9 bytes.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.UpgradeRushTo);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[126]);
            // MinimalHP is a double and always occupies 9 value bytes.
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.MinimalHP);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[127]);
            // ModulesAvailabilityConfig is written through the resolver as one nested value.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ModulesAvailabilityConfig>().Serialize(ref bytes, offset, value.ModulesAvailabilityConfig, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[128]);
            // ModulesActivateForHardEnabled has 29 letters, a 30-byte key, then one boolean byte.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.ModulesActivateForHardEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[129]);
            // ButtonSettings is a List of ButtonSettingsMessage, written as an array of nested
            // messages by the list formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ButtonSettingsMessage>>().Serialize(ref bytes, offset, value.ButtonSettings, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[130]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.BattleUIShowNicknameIcon);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[131]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.BattleUIShowCornerIcon);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[132]);
            // BattleUIEffectsPriorities is a List of IdWithInt; its element type differs from the
            // IdWithLong list at index 106.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithInt>>().Serialize(ref bytes, offset, value.BattleUIEffectsPriorities, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[133]);
            // This is the last pair, index 133, and it completes the 134 announced in the header.
            // Adding or removing a pair without changing that count would leave the header and the
            // data out of step for any reader.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.OfferWallAvailable);
            // The difference counts the header, every key and every value. For example, if the
            // pairs add up to 3,000 bytes, the method returns 3,003 once the 3-byte map16 header
            // is included.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one message starting at offset and reports the bytes consumed through readSize, so
        /// the caller can continue right after it. Pairs may come in any order and in any number;
        /// members whose key never appears keep their type default, and unknown keys are stepped
        /// over. readSize also serves as the scratch out parameter for every inner read and
        /// receives the total only at the end.
        /// </summary>
        public global::BattleMechs.Client.Message.CustomParamsMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil is checked first because a null message has no map header; this mirrors the null
            // branch in Serialize.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // The nil marker is a single byte, so exactly one byte is reported as consumed.
                readSize = 1;
                // No CustomParamsMessage is created for nil, so a null written by Serialize comes
                // back as null rather than as an object full of defaults.
                return null;
            }

            // Kept so the total consumed can be reported as offset minus startOffset after the
            // loop.
            var startOffset = offset;
            // The header gives the number of pairs, not a byte length. It can differ from 134 when
            // the writer had fewer or extra members, and the loop simply runs that many times.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            // readSize holds the header size here. For a map16 header with 134 pairs it is 3, so
            // offset then points at the first key.
            offset += readSize;
            
            // Each member is first collected in a local set to its type default: false for bool, 0
            // for int and long, 0.0 for double and null for references. These are the values a
            // member ends up with when its key is absent from the input.
            var __VisibleCaptureZonesEnabled__ = default(bool);
            var __minPlayerCount__ = default(int);
            var __maxPlayerCount__ = default(int);
            // Double locals start at 0.0, so a missing matchPlayersInterval key gives the same
            // result as a writer that sent 0.0.
            var __matchPlayersInterval__ = default(double);
            var __maxLevel__ = default(int);
            var __minLevelRange__ = default(int);
            var __maxLevelRange__ = default(int);
            var __playerCountStep__ = default(int);
            var __maxWaitTime__ = default(double);
            var __newGroupMatchingDelay__ = default(double);
            var __matchedConfirmationTimeout__ = default(double);
            var __reconnectionInterval__ = default(double);
            var __reconnectionOnFailInterval__ = default(double);
            var __serverIndex__ = default(int);
            var __premiumPopupRepeat__ = default(int);
            var __isOldMatching__ = default(bool);
            var __premiumPopupLevel__ = default(int);
            var __premiumPercentage__ = default(int);
            var __premium499cDays__ = default(int);
            var __premium999cDays__ = default(int);
            var __maxGamesWithBots__ = default(int);
            var __BotMultikillEnabled__ = default(bool);
            var __renamePriceHard__ = default(int);
            var __maxQuestAdditionalCount__ = default(int);
            var __maxQuestFreeSkips__ = default(int);
            // Reference locals start as null, so a message without a botWaitTimings key yields a
            // null array, not an empty one.
            var __botWaitTimings__ = default(int[]);
            // Collections and nested messages also start as null, and nothing here substitutes an
            // empty instance. Code reading the result must expect null for any reference member
            // whose key was not sent.
            var __scoresDecreaseDeltas__ = default(global::BattleMechs.Client.Message.Collection<int>);
            var __locations__ = default(global::BattleMechs.Client.Message.Collection<string>);
            var __gameMaxOpenTimeMillis__ = default(int);
            var __notShowQuestsButton__ = default(bool);
            var __notShowLabButton__ = default(bool);
            var __questsAvailableSince__ = default(int);
            var __laboratoryAvailableSince__ = default(int);
            var __suggestionsAvailableSince__ = default(int);
            var __platoonAvailableSince__ = default(int);
            var __eventsAvailableSince__ = default(int);
            var __tutorialQuestsEnabled__ = default(bool);
            var __newYear__ = default(bool);
            var __mtsPromoBattles__ = default(int);
            var __disableChat__ = default(bool);
            var __minNameLength__ = default(int);
            var __maxNameLength__ = default(int);
            var __premiumProlongateThreshold__ = default(int);
            var __clansDisabled__ = default(bool);
            var __ClanGiftUiAvailableAfterMinutes__ = default(int);
            var __RecommendedClansPosition__ = default(int);
            var __newMatchMaking__ = default(bool);
            var __speedHackClientBarrier__ = default(int);
            var __speedHackAllowedInaccuracy__ = default(double);
            var __birthdayEventSocialFb__ = default(string);
            var __birthdayEventSocialVk__ = default(string);
            var __birthdayEventSocialLobi__ = default(string);
            var __battleInClanHard__ = default(int);
            var __battleInSquadHard__ = default(int);
            var __lowEndMobileMinQualityLevel__ = default(int);
            var __disabledMatchesWithPlayersBeforeBots__ = default(bool);
            // This local stays null unless case 56 runs, which happens only when its key is
            // present in the input.
            var __botGameDamageModifiers__ = default(global::BattleMechs.Client.Message.BotGameDamageModifiers);
            var __botStartDelay__ = default(int);
            var __BotTeamDestructionTimeout__ = default(int);
            var __testFeedbackUrl__ = default(string);
            var __nDayWinSoft__ = default(global::BattleMechs.Client.Message.Collection<int>);
            var __showNDayBonusBarFromLevel__ = default(int);
            var __showNDayBonusBarToLevel__ = default(int);
            var __showNDayBonusTimerFromLevel__ = default(int);
            var __showNDayBonusTimerToLevel__ = default(int);
            var __noRobotsViewModePrompt__ = default(global::BattleMechs.Client.Message.ConfigIntRange);
            var __itemsSaleEnabled__ = default(bool);
            var __disableIpv6Fixes__ = default(bool);
            var __duelEnabled__ = default(bool);
            var __duelAvailableSinceLevel__ = default(int);
            var __duelInviteMinTimeToShow__ = default(int);
            var __skinsEnabled__ = default(bool);
            var __GarageBadgesSettings__ = default(global::BattleMechs.Client.Message.Gacha.GarageBadgesSettings);
            var __disableShare__ = default(bool);
            var __leaguesUIDisabled__ = default(bool);
            var __newsFromLevel__ = default(int);
            var __battleMapsWithBots__ = default(global::BattleMechs.Client.Message.Collection<string>);
            var __newNotificationsClientVersion__ = default(bool);
            var __showTutorial__ = default(bool);
            var __ShowPreloaderTutorial__ = default(bool);
            var __SevenDaysActivityScoresEnabled__ = default(bool);
            var __useLegacyProducts__ = default(bool);
            var __alwaysShowContactButton__ = default(bool);
            var __offerFeatureEnabled__ = default(bool);
            var __helpdesk__ = default(string);
            var __playerFacebookNameShowToAll__ = default(bool);
            var __GameModeQueues__ = default(global::BattleMechs.Client.Message.GameMode.GameModeQueueParamsMessage);
            var __skipUpgradeTime__ = default(global::BattleMechs.Client.Message.Collection<int>);
            var __skipUpgradeHard__ = default(global::BattleMechs.Client.Message.Collection<int>);
            var __LegalUrl__ = default(string);
            var __LeagueAvailableSinceLevel__ = default(int);
            var __NewBotsMatching__ = default(bool);
            var __UsePhotonInboxApiV2__ = default(bool);
            var __HangarPresetsConfig__ = default(global::BattleMechs.Client.Message.HangarPresetsConfig);
            var __ServerBalanceDataEnabled__ = default(bool);
            var __ShardsFeatureEnabled__ = default(bool);
            var __ShardsInfoMessage__ = default(global::BattleMechs.Client.Message.ShardsInfoMessage);
            var __RankColors__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Config.ItemColor>);
            var __RankSymbolColors__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Config.ItemColor>);
            var __ItemPromotionEnabled__ = default(bool);
            var __VideoAdEnabled__ = default(bool);
            var __RegularChestsEnabled__ = default(bool);
            var __BattleChestsEnabled__ = default(bool);
            var __HudParameters__ = default(global::BattleMechs.Client.Message.Config.HUDMessage);
            var __AutospawnDurationSec__ = default(int);
            var __AutospawnForResurrectionTokens__ = default(bool);
            var __ClanLeagueToQuestNumber__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>);
            var __ClanParticipantMinLevel__ = default(int);
            var __ClanLeagueEnabled__ = default(bool);
            var __ClanQuestsEnabled__ = default(bool);
            var __ReconnectBeforeFinishSec__ = default(int);
            var __SkirmishDescription__ = default(string);
            var __ScratchCardsConfigMessage__ = default(global::BattleMechs.Client.Message.ScratchCardsConfigMessage);
            var __WorkshopConversionEnabled__ = default(bool);
            var __Workshop20Enabled__ = default(bool);
            var __WorkshopActivateLevel__ = default(int);
            var __WorkshopFastPurchaseEnabled__ = default(bool);
            var __WorkshopSkipUpgradeTime__ = default(global::BattleMechs.Client.Message.Collection<int>);
            var __WorkshopSkipUpgradeHard__ = default(global::BattleMechs.Client.Message.Collection<int>);
            var __BuffFeatureAvailable__ = default(bool);
            var __BuffAvailableFromLevel__ = default(int);
            var __BuffNotificationEnabled__ = default(bool);
            var __UpgradeRushLevel__ = default(int);
            var __UpgradeRushEnabled__ = default(bool);
            var __Premium20Enabled__ = default(bool);
            // The only long local; like the int members it defaults to 0.
            var __UpgradeRushTo__ = default(long);
            var __MinimalHP__ = default(double);
            var __ModulesAvailabilityConfig__ = default(global::BattleMechs.Client.Message.ModulesAvailabilityConfig);
            var __ModulesActivateForHardEnabled__ = default(bool);
            var __ButtonSettings__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ButtonSettingsMessage>);
            var __BattleUIShowNicknameIcon__ = default(bool);
            var __BattleUIShowCornerIcon__ = default(bool);
            var __BattleUIEffectsPriorities__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithInt>);
            // The last local, for index 133. After the declarations, the loop fills only the
            // locals whose keys are present.
            var __OfferWallAvailable__ = default(bool);

            // Each iteration reads one key, then reads or skips exactly one value, so offset
            // always lands on the next key. If a key occurs twice, the later value overwrites the
            // earlier one in its local.
            for (int i = 0; i < length; i++)
            {
                // ReadStringSegment returns a view over the key's UTF-8 bytes inside the input
                // array and sets readSize to header plus text. No string is created, which is why
                // the lookup below works on bytes.
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                // Moves past the key so offset points at its value.
                offset += readSize;
                // Receives the member index when the lookup succeeds; it is read only on that
                // path.
                int key;
                // Keys that miss include names this type does not have and known names spelled or
                // cased differently.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // ReadNextBlock measures the whole next value, including any nested arrays or
                    // maps. An unknown key with a large structured value is therefore passed over
                    // in one step, without being interpreted.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    // Offset is advanced here, because continue below bypasses the shared update
                    // at the end of the loop body.
                    offset += readSize;
                    // Skipping the switch also skips the offset update after it, which is
                    // required: falling through would add readSize a second time and misalign
                    // every following key.
                    continue;
                }

                // Each case reads with the reader that matches the type Serialize used for that
                // index and sets readSize to the bytes consumed. No case moves offset itself; the
                // single update after the switch does.
                switch (key)
                {
                    // Case numbers follow the dictionary indices, so case 0 handles
                    // VisibleCaptureZonesEnabled because that name was given index 0.
                    case 0:
                        // ReadBoolean consumes the single marker byte, so readSize is 1, matching
                        // the byte written by WriteBoolean.
                        __VisibleCaptureZonesEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 1:
                        // ReadInt32 accepts the compact integer forms WriteInt32 produces: a
                        // stored 4 gives readSize 1, and a stored 300 gives readSize 3.
                        __minPlayerCount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __maxPlayerCount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        // ReadDouble is the counterpart of WriteDouble for index 3; a float64
                        // value gives readSize 9.
                        __matchPlayersInterval__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 4:
                        __maxLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        __minLevelRange__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 6:
                        __maxLevelRange__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        __playerCountStep__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        __maxWaitTime__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 9:
                        __newGroupMatchingDelay__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 10:
                        __matchedConfirmationTimeout__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 11:
                        __reconnectionInterval__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 12:
                        __reconnectionOnFailInterval__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 13:
                        __serverIndex__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 14:
                        __premiumPopupRepeat__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 15:
                        // isOldMatching, like every bool member, defaults to false when its key is
                        // absent, so a missing key and an explicit false give the same result.
                        __isOldMatching__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 16:
                        __premiumPopupLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 17:
                        __premiumPercentage__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 18:
                        __premium499cDays__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 19:
                        __premium999cDays__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 20:
                        __maxGamesWithBots__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 21:
                        __BotMultikillEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 22:
                        __renamePriceHard__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 23:
                        __maxQuestAdditionalCount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 24:
                        __maxQuestFreeSkips__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 25:
                        // Nested values are read through the same resolver lookups as in
                        // Serialize. A resolver that can write a type must also be able to read
                        // it, or this call throws as soon as an input contains that key.
                        __botWaitTimings__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 26:
                        // Collection<int> is resolved anew at each index that uses it (26, 60, 87,
                        // 88, 117, 118); each occurrence reads only the single value under its own
                        // key.
                        __scoresDecreaseDeltas__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 27:
                        // locations is read as Collection<string>, the type Serialize wrote at
                        // index 27.
                        __locations__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 28:
                        __gameMaxOpenTimeMillis__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 29:
                        __notShowQuestsButton__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 30:
                        __notShowLabButton__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 31:
                        __questsAvailableSince__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 32:
                        __laboratoryAvailableSince__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 33:
                        __suggestionsAvailableSince__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 34:
                        __platoonAvailableSince__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 35:
                        __eventsAvailableSince__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 36:
                        __tutorialQuestsEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 37:
                        __newYear__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 38:
                        __mtsPromoBattles__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 39:
                        __disableChat__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 40:
                        __minNameLength__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 41:
                        __maxNameLength__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 42:
                        __premiumProlongateThreshold__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 43:
                        __clansDisabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 44:
                        __ClanGiftUiAvailableAfterMinutes__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 45:
                        __RecommendedClansPosition__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 46:
                        __newMatchMaking__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 47:
                        __speedHackClientBarrier__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 48:
                        // speedHackAllowedInaccuracy is read as a double, consuming 9 bytes for
                        // the float64 form Serialize writes.
                        __speedHackAllowedInaccuracy__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 49:
                        // The string formatter returns null for a nil value, so an explicit nil
                        // leaves the local as null, the same as an absent key.
                        __birthdayEventSocialFb__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 50:
                        __birthdayEventSocialVk__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 51:
                        __birthdayEventSocialLobi__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 52:
                        __battleInClanHard__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 53:
                        __battleInSquadHard__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 54:
                        __lowEndMobileMinQualityLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 55:
                        __disabledMatchesWithPlayersBeforeBots__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 56:
                        // The nested formatter reports its full size through readSize, so offset
                        // moves past the entire BotGameDamageModifiers value after the switch.
                        __botGameDamageModifiers__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.BotGameDamageModifiers>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 57:
                        __botStartDelay__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 58:
                        __BotTeamDestructionTimeout__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 59:
                        __testFeedbackUrl__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 60:
                        __nDayWinSoft__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 61:
                        __showNDayBonusBarFromLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 62:
                        __showNDayBonusBarToLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 63:
                        __showNDayBonusTimerFromLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 64:
                        __showNDayBonusTimerToLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 65:
                        // ConfigIntRange is read by its own formatter; a missing key leaves
                        // noRobotsViewModePrompt null.
                        __noRobotsViewModePrompt__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ConfigIntRange>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 66:
                        __itemsSaleEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 67:
                        __disableIpv6Fixes__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 68:
                        __duelEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 69:
                        __duelAvailableSinceLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 70:
                        __duelInviteMinTimeToShow__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 71:
                        __skinsEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 72:
                        // GarageBadgesSettings is read with the formatter the resolver returns for
                        // the Gacha type, matching the writer at index 72.
                        __GarageBadgesSettings__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Gacha.GarageBadgesSettings>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 73:
                        __disableShare__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 74:
                        __leaguesUIDisabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 75:
                        __newsFromLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 76:
                        // battleMapsWithBots is read as Collection<string>, like locations at case
                        // 27.
                        __battleMapsWithBots__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 77:
                        __newNotificationsClientVersion__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 78:
                        __showTutorial__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 79:
                        __ShowPreloaderTutorial__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 80:
                        __SevenDaysActivityScoresEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 81:
                        __useLegacyProducts__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 82:
                        __alwaysShowContactButton__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 83:
                        __offerFeatureEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 84:
                        __helpdesk__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 85:
                        __playerFacebookNameShowToAll__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 86:
                        // GameModeQueueParamsMessage is read as a whole, however many members it
                        // holds inside.
                        __GameModeQueues__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.GameMode.GameModeQueueParamsMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 87:
                        __skipUpgradeTime__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 88:
                        __skipUpgradeHard__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 89:
                        __LegalUrl__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 90:
                        __LeagueAvailableSinceLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 91:
                        __NewBotsMatching__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 92:
                        __UsePhotonInboxApiV2__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 93:
                        __HangarPresetsConfig__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.HangarPresetsConfig>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 94:
                        __ServerBalanceDataEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 95:
                        __ShardsFeatureEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 96:
                        __ShardsInfoMessage__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ShardsInfoMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 97:
                        // The list formatter reads an array header and then that many ItemColor
                        // values; RankSymbolColors at case 98 is read the same way into a separate
                        // list.
                        __RankColors__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Config.ItemColor>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 98:
                        __RankSymbolColors__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Config.ItemColor>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 99:
                        __ItemPromotionEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 100:
                        __VideoAdEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 101:
                        __RegularChestsEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 102:
                        __BattleChestsEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 103:
                        __HudParameters__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Config.HUDMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 104:
                        __AutospawnDurationSec__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 105:
                        __AutospawnForResurrectionTokens__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 106:
                        // ClanLeagueToQuestNumber is read as a List of IdWithLong, the element
                        // type Serialize used at index 106.
                        __ClanLeagueToQuestNumber__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 107:
                        __ClanParticipantMinLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 108:
                        __ClanLeagueEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 109:
                        __ClanQuestsEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 110:
                        __ReconnectBeforeFinishSec__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 111:
                        __SkirmishDescription__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 112:
                        // ScratchCardsConfigMessage is read as one nested value; an absent key
                        // leaves it null.
                        __ScratchCardsConfigMessage__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ScratchCardsConfigMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 113:
                        __WorkshopConversionEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 114:
                        __Workshop20Enabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 115:
                        __WorkshopActivateLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 116:
                        __WorkshopFastPurchaseEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 117:
                        // WorkshopSkipUpgradeTime uses the same Collection<int> formatter type as
                        // skipUpgradeTime at case 87, but fills its own local.
                        __WorkshopSkipUpgradeTime__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 118:
                        __WorkshopSkipUpgradeHard__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 119:
                        __BuffFeatureAvailable__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 120:
                        __BuffAvailableFromLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 121:
                        __BuffNotificationEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 122:
                        __UpgradeRushLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 123:
                        __UpgradeRushEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 124:
                        __Premium20Enabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 125:
                        // ReadInt64 accepts the compact forms WriteInt64 produces, so a stored 10,
                        // one byte on the wire, still fills the long local.
                        __UpgradeRushTo__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 126:
                        // MinimalHP is read as a double, 9 bytes for the float64 form.
                        __MinimalHP__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 127:
                        __ModulesAvailabilityConfig__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.ModulesAvailabilityConfig>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 128:
                        __ModulesActivateForHardEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 129:
                        // ButtonSettings is read as a List of ButtonSettingsMessage, each element
                        // through its own formatter.
                        __ButtonSettings__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.ButtonSettingsMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 130:
                        __BattleUIShowNicknameIcon__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 131:
                        __BattleUIShowCornerIcon__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 132:
                        // BattleUIEffectsPriorities is read as a List of IdWithInt, unlike the
                        // IdWithLong list at case 106.
                        __BattleUIEffectsPriorities__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithInt>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 133:
                        // The final case, 133, matches the last pair Serialize writes.
                        __OfferWallAvailable__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    // The dictionary yields only indices 0 to 133, and each has a case. This
                    // branch is reached only if a name is added to the dictionary without a
                    // matching case.
                    default:
                        // Skips the value the same way as an unknown key, which keeps offset
                        // aligned for the next key.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                // The one place offset moves past a value read by the switch; readSize was set by
                // whichever case ran.
                offset += readSize;
            }
            
            // Total consumed since startOffset: the map header plus every key and value, skipped
            // ones included.
            readSize = offset - startOffset;
            
            // The object is built only after the whole map is read, using the parameterless
            // constructor, and then every member is assigned from its local. Any initial value the
            // constructor gives a member is overwritten, so an absent key ends up as the type
            // default, not the constructor's value.
            var ____result = new global::BattleMechs.Client.Message.CustomParamsMessage();
            // The assignments cover all 134 members in index order. A member missing from this
            // list would keep its constructor value even when its key was present and read.
            ____result.VisibleCaptureZonesEnabled = __VisibleCaptureZonesEnabled__;
            ____result.minPlayerCount = __minPlayerCount__;
            ____result.maxPlayerCount = __maxPlayerCount__;
            ____result.matchPlayersInterval = __matchPlayersInterval__;
            ____result.maxLevel = __maxLevel__;
            ____result.minLevelRange = __minLevelRange__;
            ____result.maxLevelRange = __maxLevelRange__;
            ____result.playerCountStep = __playerCountStep__;
            ____result.maxWaitTime = __maxWaitTime__;
            ____result.newGroupMatchingDelay = __newGroupMatchingDelay__;
            ____result.matchedConfirmationTimeout = __matchedConfirmationTimeout__;
            ____result.reconnectionInterval = __reconnectionInterval__;
            ____result.reconnectionOnFailInterval = __reconnectionOnFailInterval__;
            ____result.serverIndex = __serverIndex__;
            ____result.premiumPopupRepeat = __premiumPopupRepeat__;
            ____result.isOldMatching = __isOldMatching__;
            ____result.premiumPopupLevel = __premiumPopupLevel__;
            ____result.premiumPercentage = __premiumPercentage__;
            ____result.premium499cDays = __premium499cDays__;
            ____result.premium999cDays = __premium999cDays__;
            ____result.maxGamesWithBots = __maxGamesWithBots__;
            ____result.BotMultikillEnabled = __BotMultikillEnabled__;
            ____result.renamePriceHard = __renamePriceHard__;
            ____result.maxQuestAdditionalCount = __maxQuestAdditionalCount__;
            ____result.maxQuestFreeSkips = __maxQuestFreeSkips__;
            // Reference members take the instance returned by the nested formatter as is, and null
            // stays null.
            ____result.botWaitTimings = __botWaitTimings__;
            ____result.scoresDecreaseDeltas = __scoresDecreaseDeltas__;
            ____result.locations = __locations__;
            ____result.gameMaxOpenTimeMillis = __gameMaxOpenTimeMillis__;
            ____result.notShowQuestsButton = __notShowQuestsButton__;
            ____result.notShowLabButton = __notShowLabButton__;
            ____result.questsAvailableSince = __questsAvailableSince__;
            ____result.laboratoryAvailableSince = __laboratoryAvailableSince__;
            ____result.suggestionsAvailableSince = __suggestionsAvailableSince__;
            ____result.platoonAvailableSince = __platoonAvailableSince__;
            ____result.eventsAvailableSince = __eventsAvailableSince__;
            ____result.tutorialQuestsEnabled = __tutorialQuestsEnabled__;
            ____result.newYear = __newYear__;
            ____result.mtsPromoBattles = __mtsPromoBattles__;
            ____result.disableChat = __disableChat__;
            ____result.minNameLength = __minNameLength__;
            ____result.maxNameLength = __maxNameLength__;
            ____result.premiumProlongateThreshold = __premiumProlongateThreshold__;
            ____result.clansDisabled = __clansDisabled__;
            ____result.ClanGiftUiAvailableAfterMinutes = __ClanGiftUiAvailableAfterMinutes__;
            ____result.RecommendedClansPosition = __RecommendedClansPosition__;
            ____result.newMatchMaking = __newMatchMaking__;
            ____result.speedHackClientBarrier = __speedHackClientBarrier__;
            ____result.speedHackAllowedInaccuracy = __speedHackAllowedInaccuracy__;
            ____result.birthdayEventSocialFb = __birthdayEventSocialFb__;
            ____result.birthdayEventSocialVk = __birthdayEventSocialVk__;
            ____result.birthdayEventSocialLobi = __birthdayEventSocialLobi__;
            ____result.battleInClanHard = __battleInClanHard__;
            ____result.battleInSquadHard = __battleInSquadHard__;
            ____result.lowEndMobileMinQualityLevel = __lowEndMobileMinQualityLevel__;
            ____result.disabledMatchesWithPlayersBeforeBots = __disabledMatchesWithPlayersBeforeBots__;
            // botGameDamageModifiers receives the nested message from case 56, or null when its
            // key was absent.
            ____result.botGameDamageModifiers = __botGameDamageModifiers__;
            ____result.botStartDelay = __botStartDelay__;
            ____result.BotTeamDestructionTimeout = __BotTeamDestructionTimeout__;
            ____result.testFeedbackUrl = __testFeedbackUrl__;
            ____result.nDayWinSoft = __nDayWinSoft__;
            ____result.showNDayBonusBarFromLevel = __showNDayBonusBarFromLevel__;
            ____result.showNDayBonusBarToLevel = __showNDayBonusBarToLevel__;
            ____result.showNDayBonusTimerFromLevel = __showNDayBonusTimerFromLevel__;
            ____result.showNDayBonusTimerToLevel = __showNDayBonusTimerToLevel__;
            ____result.noRobotsViewModePrompt = __noRobotsViewModePrompt__;
            ____result.itemsSaleEnabled = __itemsSaleEnabled__;
            ____result.disableIpv6Fixes = __disableIpv6Fixes__;
            ____result.duelEnabled = __duelEnabled__;
            ____result.duelAvailableSinceLevel = __duelAvailableSinceLevel__;
            ____result.duelInviteMinTimeToShow = __duelInviteMinTimeToShow__;
            ____result.skinsEnabled = __skinsEnabled__;
            ____result.GarageBadgesSettings = __GarageBadgesSettings__;
            ____result.disableShare = __disableShare__;
            ____result.leaguesUIDisabled = __leaguesUIDisabled__;
            ____result.newsFromLevel = __newsFromLevel__;
            ____result.battleMapsWithBots = __battleMapsWithBots__;
            ____result.newNotificationsClientVersion = __newNotificationsClientVersion__;
            ____result.showTutorial = __showTutorial__;
            ____result.ShowPreloaderTutorial = __ShowPreloaderTutorial__;
            ____result.SevenDaysActivityScoresEnabled = __SevenDaysActivityScoresEnabled__;
            ____result.useLegacyProducts = __useLegacyProducts__;
            ____result.alwaysShowContactButton = __alwaysShowContactButton__;
            ____result.offerFeatureEnabled = __offerFeatureEnabled__;
            ____result.helpdesk = __helpdesk__;
            ____result.playerFacebookNameShowToAll = __playerFacebookNameShowToAll__;
            ____result.GameModeQueues = __GameModeQueues__;
            ____result.skipUpgradeTime = __skipUpgradeTime__;
            ____result.skipUpgradeHard = __skipUpgradeHard__;
            ____result.LegalUrl = __LegalUrl__;
            ____result.LeagueAvailableSinceLevel = __LeagueAvailableSinceLevel__;
            ____result.NewBotsMatching = __NewBotsMatching__;
            ____result.UsePhotonInboxApiV2 = __UsePhotonInboxApiV2__;
            ____result.HangarPresetsConfig = __HangarPresetsConfig__;
            ____result.ServerBalanceDataEnabled = __ServerBalanceDataEnabled__;
            ____result.ShardsFeatureEnabled = __ShardsFeatureEnabled__;
            ____result.ShardsInfoMessage = __ShardsInfoMessage__;
            // RankColors receives the list built by the list formatter in case 97, or null when
            // the key was absent.
            ____result.RankColors = __RankColors__;
            ____result.RankSymbolColors = __RankSymbolColors__;
            ____result.ItemPromotionEnabled = __ItemPromotionEnabled__;
            ____result.VideoAdEnabled = __VideoAdEnabled__;
            ____result.RegularChestsEnabled = __RegularChestsEnabled__;
            ____result.BattleChestsEnabled = __BattleChestsEnabled__;
            ____result.HudParameters = __HudParameters__;
            ____result.AutospawnDurationSec = __AutospawnDurationSec__;
            ____result.AutospawnForResurrectionTokens = __AutospawnForResurrectionTokens__;
            ____result.ClanLeagueToQuestNumber = __ClanLeagueToQuestNumber__;
            ____result.ClanParticipantMinLevel = __ClanParticipantMinLevel__;
            ____result.ClanLeagueEnabled = __ClanLeagueEnabled__;
            ____result.ClanQuestsEnabled = __ClanQuestsEnabled__;
            ____result.ReconnectBeforeFinishSec = __ReconnectBeforeFinishSec__;
            ____result.SkirmishDescription = __SkirmishDescription__;
            ____result.ScratchCardsConfigMessage = __ScratchCardsConfigMessage__;
            ____result.WorkshopConversionEnabled = __WorkshopConversionEnabled__;
            ____result.Workshop20Enabled = __Workshop20Enabled__;
            ____result.WorkshopActivateLevel = __WorkshopActivateLevel__;
            ____result.WorkshopFastPurchaseEnabled = __WorkshopFastPurchaseEnabled__;
            ____result.WorkshopSkipUpgradeTime = __WorkshopSkipUpgradeTime__;
            ____result.WorkshopSkipUpgradeHard = __WorkshopSkipUpgradeHard__;
            ____result.BuffFeatureAvailable = __BuffFeatureAvailable__;
            ____result.BuffAvailableFromLevel = __BuffAvailableFromLevel__;
            ____result.BuffNotificationEnabled = __BuffNotificationEnabled__;
            ____result.UpgradeRushLevel = __UpgradeRushLevel__;
            ____result.UpgradeRushEnabled = __UpgradeRushEnabled__;
            ____result.Premium20Enabled = __Premium20Enabled__;
            // UpgradeRushTo receives the long from case 125, or 0 when the key was absent.
            ____result.UpgradeRushTo = __UpgradeRushTo__;
            ____result.MinimalHP = __MinimalHP__;
            ____result.ModulesAvailabilityConfig = __ModulesAvailabilityConfig__;
            ____result.ModulesActivateForHardEnabled = __ModulesActivateForHardEnabled__;
            ____result.ButtonSettings = __ButtonSettings__;
            ____result.BattleUIShowNicknameIcon = __BattleUIShowNicknameIcon__;
            ____result.BattleUIShowCornerIcon = __BattleUIShowCornerIcon__;
            ____result.BattleUIEffectsPriorities = __BattleUIEffectsPriorities__;
            // The last assignment, index 133, completes the transfer from locals to the result.
            ____result.OfferWallAvailable = __OfferWallAvailable__;
            // Returns the new instance; the total bytes read were already stored in readSize
            // before it was built.
            return ____result;
        }
    }
}
