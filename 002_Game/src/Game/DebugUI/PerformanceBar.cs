/*
 * Shows a debug line with the quality level, shadow level, FPS and memory figures, and refreshes
 * it on a timer. Show, Hide and SetCanvas let callers toggle the bar and put it on top of a chosen
 * canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Core;
using Game.Diagnostics;

namespace Game.DebugUI
{
    public class PerformanceBar : MonoBehaviour
    {
        [SerializeField]
        private float _updatePeriod;
        [SerializeField]
        private string _formattingPattern;
        [SerializeField]
        private Text _text;
        [SerializeField]
        private bool _withEOL;

        private float _timeLeftToUpdate;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetCanvas(Canvas canvas)
        {
            transform.SetParent(canvas.transform, false);
            // As the last sibling it draws above the canvas's other children.
            transform.SetAsLastSibling();
        }

        private void Update()
        {
            // Unscaled delta keeps the refresh running while the time scale is zero. The timer
            // starts at zero, so the first frame already refreshes.
            _timeLeftToUpdate -= Time.unscaledDeltaTime;
            if (_timeLeftToUpdate < 0)
            {
                _timeLeftToUpdate = _updatePeriod;
                
                float FPS = 0;
                var smoothDeltaTime = Time.smoothDeltaTime;
                // Guards the division: FPS stays 0 if the smoothed delta is zero.
                if (smoothDeltaTime > 0)
                    FPS = 1f / smoothDeltaTime;

                // Arguments are {0} quality name, {1} shadows level, {2} FPS, {3} used and {4}
                // free memory divided by 1024; for example, 2097152 becomes 2048.
                var str = string.Format(_formattingPattern
                    , ApplicationContext.QualityService != null ? ApplicationContext.QualityService.GetCurrentMasterQuality().Name : "Unavailable"
                    , ApplicationContext.QualityService != null ? (object)ApplicationContext.QualityService.GetQualityProperties<Game.LOD.ShadowsProperties>().Level : "Unavailable"
                    , FPS
                    , NativeUtils.GetUsedMemory() / ((Int64)1024)
                    , NativeUtils.GetFreeMemory() / ((Int64)1024)
                );
                // With _withEOL, each '%' in the formatted text becomes a line break.
                if (_withEOL)
                    str = str.Replace("%", "\n");
                _text.text = str;
            }
        }
    }
}
