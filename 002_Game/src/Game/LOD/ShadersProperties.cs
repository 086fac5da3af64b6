/*
 * Per-level shader quality fields. ShadersQuality copies GlobalMaximumLOD into
 * Shader.globalMaximumLOD when the level is applied.
 */
using System;

namespace Game.LOD
{
    [Serializable]
    public class ShadersProperties : QualityProperties
    {
        public bool NormalMaps;
        public bool DynamicLighting;
        public bool ComplexWater;
        public bool ComplexGameEffects;
        public bool ComplexMenuEffects;
        public int GlobalMaximumLOD;
    }
}
