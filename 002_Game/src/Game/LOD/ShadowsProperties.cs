/*
 * Serializable per-level shadow settings. ShadowsQuality reads enabled and
 * canQualityBeDegradedToDisabled to decide whether a quality step is allowed.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Game.LOD
{
    [Serializable]
    public class ShadowsProperties : QualityProperties
    {
        public bool blurEnabled;
        public int FinalBlitPassIndex;
        public string blurShader;
        public List<BlurSettings> blurSettings = new List<BlurSettings>();
        public List<int> ShadowTexturesSize = new List<int>();
        public bool enabled;
        public bool blobShadowEnabled;

        public Vector4 splitPercentage;
        
        public float tsmDistance = 100.0f;
        public float tsmPercentage = 60.0f;
        public float shadowsDistance = 0.75f;

        public int screenShadowSize;
        public float pcfValue = 1.0f;
        public int cascadesCount = 3;
        public List<int> ShadowCascadeSettings = new List<int>();
        /// <summary>
        /// When false on the originally applied level, automatic degrading will not step to a level
        /// with shadows disabled.
        /// </summary>
        public bool canQualityBeDegradedToDisabled;
        public int shadowsAntialiasing;
        public int CascadesPerFrame;
        /// <summary>
        /// Private, so XmlSerializer does not write or read it.
        /// </summary>
        private bool _shadowCascadesFoldout;
    }
}
