/*
 * Popup asking the player to open the device settings. Create loads the prefab and runs Setup. On
 * OS versions below 8.0, Setup hides the No button and relabels the Yes button as OK. Every way of
 * closing the popup records an analytics event. Hide and cancel report "later", while OK opens the
 * settings, reports "settings" and then closes through the base window.
 */
using Game.Diagnostics;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class OpenSettingsPopup : Window
    {
        [SerializeField]
        private GameObject _noButton;

        [SerializeField]
        private Text _yesButtonText;

        private const string RequiredOSVersion = "8.0";
        private const string WindowTypeAnalyticsKey = "settings_window";
        private const string OkTag = "OK";
        private const string _acceptResult = "settings";
        private const string _cancelResult = "later";

        public static OpenSettingsPopup Create()
        {
            var openSettingsPopup = UIUtils.InstantinateElement("UI/Popups/OpenSettingsPopup").GetComponent<OpenSettingsPopup>();
            openSettingsPopup.Setup();

            return openSettingsPopup;
        }

        public void Setup()
        {
            // For example, an OS version of "7.1" is below "8.0", so the popup is left with a
            // single OK button.
            if (!NativeUtils.IsOSVersionGreaterOrEqual(RequiredOSVersion))
            {
                _noButton.SetActive(false);
                _yesButtonText.text = Localization.GetText(OkTag, true);
            }
        }

        public override void OnHideButtonClick()
        {
            TrackEvent(_cancelResult);
            base.OnHideButtonClick();
        }

        public override void OnCancelButtonClick()
        {
            TrackEvent(_cancelResult);
            base.OnCancelButtonClick();
        }

        public override void OnOKButtonClick()
        {
            // Opens the settings before tracking the event and before the base class closes the
            // window.
            NativeUtils.OpenSettings();
            TrackEvent(_acceptResult);
            base.OnOKButtonClick();
        }

        private void TrackEvent(string option)
        {
            AnalyticsUtils.TrackPushRequestWindow(option, string.Empty, WindowTypeAnalyticsKey);
        }
    }
}
