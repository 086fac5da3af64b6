/*
 * Shows the upgrade rush label only while the upgrade service has rush enabled and hides its own
 * object otherwise. The shown multiplier is always 2x.
 */
using Game.Core;
using Solvovel.App.Components.Links.Common;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View {
    public class UpgradeRushWidget : Widget {
        private Text SpeedUpModifier => _.GetComponent<Text>("#timeReduced");

        public void Setup(IUpgradableItem item) {
            // The link root is bound lazily so the #timeReduced lookup can find its text.
            if (_.Root == null) {
                SetRoot();
            }
            
            var enabled = MenuContext.UpgradeService.UpgradeRushEnabled;

            if (!enabled) {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);

            var multiple = 2;
            SpeedUpModifier.TrySetText($"{multiple}x");
        }
    }
}
