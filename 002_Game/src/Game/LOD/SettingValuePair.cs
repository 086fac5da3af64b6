/*
 * Serializable pair naming an effect quality type and its level, which defaults to "Default".
 */
using System;

namespace Game.LOD
{
    [Serializable]
    public class SettingValuePair
    {
        public string EffectQualityTypeName;
        public string EffectQualityLevel = "Default";
    }
}
