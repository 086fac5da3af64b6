/*
 * Per-level texture reduction passed to QualitySettings.masterTextureLimit; 0 keeps full
 * resolution.
 */
using System;

namespace Game.LOD
{
    [Serializable]
    public class TexturesQualityProperties : QualityProperties
    {
        public int TextureSizeReduction = 0;
    }
}
