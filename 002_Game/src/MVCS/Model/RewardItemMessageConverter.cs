/*
 * Extension methods that turn a reward item message into a single ContentItemInfo. Convert wraps
 * that content with the reward's rarity. ConvertToContent picks one reward kind by fixed priority:
 * currencies, then shards, then buffs, then equipment, mech or module items. Clone copies a
 * ContentItemInfo field by field.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using UnityEngine.Assertions;

namespace MVCS.Model
{

    public static class RewardItemMessageConverter
    {
        /// <summary>
        /// Content may be null when ConvertToContent finds nothing, and the rarity is copied as is.
        /// </summary>
        public static GachaRewardMessage Convert(this RewardItemMessage reward)
        {
            var content = ConvertToContent(reward);
            var result = new GachaRewardMessage
            {
                ContentItemInfo = content,
                Rarity = reward.Rarity
            };
            return result;
        }
        
        public static ContentItemInfo ConvertToContent(this RewardItemMessage reward)
        {
            // If the festival currency id equals one of the other keys, this initializer throws on
            // the duplicate key.
            var rss = new Dictionary<string, long>
            {
                {"HARD", reward.deltaHard},
                {"SOFT", reward.deltaSoft},
                {UIUtils.GetGachaFestivalCurrencyId(), reward.deltaFestival},
                {"ROYALE_TOKEN", reward.DeltaRoyalTokens},
            };

            foreach (KeyValuePair<string, long> p in rss)
            {
                // Zero or negative deltas are skipped: with deltaHard 0 and deltaSoft 50, the
                // result is Id SOFT, Value 50, Type CURRENCY.
                if (p.Value > 0)
                {
                    return new ContentItemInfo
                    {
                        Id = p.Key,
                        Value = p.Value,
                        Type = "CURRENCY"
                    };
                }
            }

            // Shards are used only when no currency delta is positive.
            if (!DtoExtensions.IsNullOrEmpty(reward.Shards))
            {
                return new ContentItemInfo
                {
                    Id = reward.Shards.id,
                    Value = reward.Shards.value,
                    Type = "SHARD"
                };
            }

            // Buffs come after shards, so a reward with both yields only the shard.
            if (!DtoExtensions.IsNullOrEmpty(reward.Buffs))
            {
                return new ContentItemInfo
                {
                    Id = reward.Buffs.id,
                    Value = reward.Buffs.value,
                    Type = "BUFF"
                };
            }

            // Item rewards are checked last; each case maps that item's type, level and rank
            // fields, putting the level into Value and the rank into PromotionLevel.
            switch (reward.itemType)
            {
                case UpgradeType.EQUIPMENT:
                    return new ContentItemInfo
                    {
                        Id = reward.equipmentType,
                        Value = reward.equipmentLevel,
                        PromotionLevel = reward.equipmentRank,
                        Type = "EQUIP"
                    };
                case UpgradeType.MECH:
                    return new ContentItemInfo
                    {
                        Id = reward.mechType,
                        Value = reward.mechLevel,
                        PromotionLevel = reward.mechRank,
                        Type = "MECH"
                    };
                case UpgradeType.MODULE:
                    return new ContentItemInfo
                    {
                        Id = reward.ModuleType,
                        Value = reward.ModuleLevel,
                        PromotionLevel = reward.ModuleRank,
                        Type = "MODULE"
                    };
            }
            
            // Null means no currency, shard, buff or listed item type matched, and Convert then
            // returns a message with null content.
            return null;
        }

        public static ContentItemInfo Clone(this ContentItemInfo origin)
        {
            // Shallow copy of the six listed properties into a new instance; a null origin throws
            // NullReferenceException on the first property access.
            return new ContentItemInfo
            {
                Id = origin.Id,
                Type = origin.Type,
                Value = origin.Value,
                MinValue = origin.MinValue,
                HangarSlot = origin.HangarSlot,
                PromotionLevel = origin.PromotionLevel
            };
        }
    }
}
