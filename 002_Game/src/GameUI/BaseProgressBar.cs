/*
 * Draws a horizontal progress bar by scaling two UI images along x: the mask image to the fraction
 * of progress between min and max, and the fill image by the inverse of that fraction. Each value
 * setter redraws at once, so the bar always matches the last values set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class BaseProgressBar : MonoBehaviour
    {

        public Image fillImage; 
        public Image maskImage; 

        private float _maxValue;
        private float _minValue;
        private float _progressValue;

        RectTransform _fillImageTransform;
        RectTransform _maskImageTransform;

        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                DrawNewValues();
            }
        }
        public float minValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                DrawNewValues();
            }
        }
        /// <summary>
        /// Every setter redraws at once; the transforms are cached on first draw if Start has not run yet.
        /// </summary>
        public float progressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                DrawNewValues();
            }
        }

        // Use this for initialization
        void Start()
        {
            _fillImageTransform = fillImage.rectTransform;
            _maskImageTransform = maskImage.rectTransform;
        }

        public void SetColor(Color color)
        {
            fillImage.color = color;
        }

        private void DrawNewValues()
        {
            if (_fillImageTransform == null)
                _fillImageTransform = fillImage.rectTransform;
            if (_maskImageTransform == null)
                _maskImageTransform = maskImage.rectTransform;

            float minNotReachableValue = 0.01f;
            float deltaValue = _maxValue - _minValue;

            // A zero range would divide by zero; using 1 makes the fraction simply progress minus
            // min.
            if (deltaValue == 0f)
            {
                deltaValue = 1;
            }
            // The fraction is not clamped: min 0, max 200, progress 50 gives 0.25, so mask x-scale
            // 0.25 and fill x-scale 4.
            float value = (_progressValue - _minValue) / deltaValue;
            float maskingValue = value;
            float fillingValue = 1;

            // Below 0.01, including zero and negatives, the fill scale is capped at 100 rather
            // than growing huge or infinite.
            if (maskingValue < minNotReachableValue)
                fillingValue = 1f/minNotReachableValue;
            else
                fillingValue = 1f /maskingValue;

            _maskImageTransform.localScale = new Vector3(maskingValue, 1, 1);
            _fillImageTransform.localScale = new Vector3(fillingValue, 1, 1);
        }

    }
}
