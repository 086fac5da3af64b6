/*
 * Builds info objects for item ids, chosen by what kind of item the id names, and reads names from
 * them; shard ids are first resolved to their first entity class.
 */
using Game.Core;
using Scripts.Localization;
using Source.BattleEvents;
using UnityEngine;

public static class LocalizationUtils
{
    public static string GetLocalizedName(string entityClassId)
    {
        return LocalizationUtils.GetInfoDialogData(entityClassId).Name;
    }

    public static IHaveCommonInfo GetInfoDialogData(string itemId)
    {
        if (GarageUtils.IsMech(itemId))
        {
            // Any id that is neither a mech nor an equipment id is treated as a module.
            return new MechFullInfo(itemId, 1, 1, string.Empty);
        }
        else if (GarageUtils.IsEquip(itemId))
        {
            return new EquipmentFullInfo(itemId, 1, 1);
        }
        else
        {
            return new ModuleFullInfo(itemId, 1, 1);
        }
    }

    public static IHaveCommonInfo GetShardInfoDialogData(string shardId)
    {
        // Returns null when the shards service has no info for the id.
        var inf = PlayerContext.ShardsService.GetShardInfo(shardId);
        if (inf == null)
        {
            return null;
        }
        return GetInfoDialogData(inf.FirstEntityClassId);
    }
}
