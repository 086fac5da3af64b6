/*
 * Shader quality levels. Applying one also sets Unity's global maximum shader LOD, which limits
 * which subshaders are used.
 */
using System;

using UnityEngine;

namespace Game.LOD
{
    [Serializable]
    public class ShadersQuality : SerializableQuality
    {
        protected override QualityProperties CreateDefault ()
        {
            return new ShadersProperties();
        }

        protected override void Apply(QualityProperties setting, bool resetQualityIndexDiff = true)
        {
            base.Apply (setting, resetQualityIndexDiff);
            // The as cast yields null for any other properties type, so every entry must be
            // ShadersProperties.
            Shader.globalMaximumLOD = (setting as ShadersProperties).GlobalMaximumLOD;
        }
    }
}
