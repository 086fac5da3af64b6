/*
 * Looks up the level for a quality type name in a list of pairs. It returns the given default when
 * the list is null or holds no entry with that exact name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Game.LOD
{
    public static class SettingsValuePairListExtensions
    {
        public static string FindQualityLevel(this List<SettingValuePair> list, string qualityType, string defaultLevel)
        {
            if (list != null)
            {
                // The first matching entry wins; later duplicates are ignored.
                var settingWithQualityType = list.FirstOrDefault(x => x.EffectQualityTypeName == qualityType);
                if (settingWithQualityType != null)
                {
                    return settingWithQualityType.EffectQualityLevel;
                }
            }
            return defaultLevel;
        }
    }
}
