/*
 * Shadow quality levels with stepping rules. Automatic steps never turn shadows on, and turn them
 * off only when the originally applied level allows it.
 */
using System;

using UnityEngine;

namespace Game.LOD
{
    [Serializable]
    public class ShadowsQuality : SerializableQuality
    {
        protected override QualityProperties CreateDefault ()
        {
            return new ShadowsProperties(){enabled = false, ShadowCascadeSettings = new System.Collections.Generic.List<int>(){-1}};
        }

        /// <summary>
        /// Shadows need depth render texture support on the device.
        /// </summary>
        public static bool IsSupported()
        {
            return SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth);
        }
        
        public override bool CanQualityBeSwitched(QualityProperties oldOne, QualityProperties newOne)
        {
            // A step from a disabled level to an enabled one is refused; stepping only changes
            // shadows within the enabled set.
            if (!(oldOne as ShadowsProperties).enabled && (newOne as ShadowsProperties).enabled)
            {
                return false;
            }

            // The check uses the baseline level, not the current one. For example, a baseline that
            // does not allow disabling blocks any step to a disabled level, however far quality
            // has dropped.
            if (!(newOne as ShadowsProperties).enabled && !(GetOriginalQuality() as ShadowsProperties).canQualityBeDegradedToDisabled)
            {
                return false;
            }

            return true;
        }
    }
}
