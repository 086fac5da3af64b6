/*
 * Lists the screens where the popup may appear. IsScreenAllowed passes only screens in the mask,
 * so an empty mask allows none.
 */
using GameUI;
using UnityEngine;

namespace MVCS.View.Upgrade {
    public class UpgradePopupSettings : ScriptableObject {
        [SerializeField]
        private ScreensManager.Screens[] _screensMask = {};

        
        #region Class implementation
        
        public bool IsScreenAllowed(ScreensManager.Screens screen) {
            return System.Array.IndexOf(_screensMask, screen) >= 0;
        }

        #endregion
    }
}
