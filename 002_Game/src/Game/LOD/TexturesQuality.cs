/*
 * Texture quality levels. Applying one sets Unity's masterTextureLimit from TextureSizeReduction.
 */
using System;

using UnityEngine;

namespace Game.LOD
{
    [Serializable]
    public class TexturesQuality : SerializableQuality
    {
        protected override QualityProperties CreateDefault ()
        {
            return new TexturesQualityProperties()
            {
                Level = "Default", 
                TextureSizeReduction = 0
            };
        }

        protected override void Apply(QualityProperties setting, bool resetQualityIndexDiff = true)
        {
            base.Apply(setting, resetQualityIndexDiff);

            var texLimitParams = setting as TexturesQualityProperties;
            // masterTextureLimit skips that many top mip levels: 0 keeps full resolution, 1 halves
            // it, 2 quarters it. A non-TexturesQualityProperties setting makes texLimitParams
            // null.
            QualitySettings.masterTextureLimit = texLimitParams.TextureSizeReduction;
        }
    }
}
