/*
 * Bar-style charge display. The bar's max is the charge count, and a reload fills the fraction
 * between the current count and the next one.
 */
using Game.UI;
using UnityEngine;

    public class AbilityChargeViewWithBar : AbilityChargeView
    {
        [SerializeField]
        private bool _hideBarWhenFull;

        private int _maxCharges;
        private int _charges;
        
        public override void SetMaxCharges(int maxCharges)
        {
            _reloadingProgress.max = maxCharges;
            _maxCharges = maxCharges;
        }

        public override void SetCharges(int charges)
        {
            _charges = charges;
            // At full charge the panel stays visible only when _hideBarWhenFull is off.
            if (charges >= _maxCharges)
            {
                _reloadingPanel.SetActive(!_hideBarWhenFull);
            }
        }

        protected override float ReloadingValue(float currentTime, float startTime, float duration)
        {
            // With 2 charges and half the duration elapsed, the bar reads 2.5.
            return _charges + (currentTime - startTime) / duration;
        }
    }
