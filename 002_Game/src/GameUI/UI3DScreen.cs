/*
 * Holds lighting and fog values for a 3D menu screen. On Awake it deactivates its object and
 * registers with the screens manager. Each time the object is enabled, it writes its values into
 * the global RenderSettings, so the most recently enabled screen decides the scene's lighting.
 */
using Game.Core;
using UnityEngine;
using UnityEngine.Rendering;

namespace GameUI
{
    public class UI3DScreen : MonoBehaviour
    {
        public Color Ambient = Color.black;
        public float AmbientIntensity = 0.5f;

        public Color FogColor = Color.black;
        public FogMode FogMode = FogMode.Linear;
        public float FogStart = 35;
        public float FogEnd = 240;

        protected virtual void Awake()
        {
            // MenuContext.CoreGameUI must already exist when Awake runs.
            gameObject.SetActive(false);
            MenuContext.CoreGameUI.UIRoot.ScreensManager.Push3DScreen(this);
        }

        private void OnEnable()
        {
            RenderSettings.ambientLight = Ambient;
            RenderSettings.ambientIntensity = AmbientIntensity;
            RenderSettings.fogColor = FogColor;
            RenderSettings.fogMode = FogMode;
            RenderSettings.fogStartDistance = FogStart;
            RenderSettings.fogEndDistance = FogEnd;
        }
    }
}
