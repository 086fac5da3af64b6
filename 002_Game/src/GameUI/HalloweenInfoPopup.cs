/*
 * Shows a festival info popup whose texts, buttons and countdown depend on the Mode passed to
 * Create. OnShow fills the header and description from localization keys and turns on the buttons
 * each mode needs. For the three timed modes it also starts a coroutine that counts the festival's
 * start or end countdown down once per second and closes the popup at zero. Between OnShow and
 * OnHide the popup's Close is attached to the HalloweenObject callback, so a festival update that
 * ends the event also closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Game.Localization;
using Game.Core;

namespace GameUI
{
    public class HalloweenInfoPopup : Window
    {
        /// <summary>
        /// Read in OnShow: Announce counts down to the festival start, Start and Finish count down
        /// to its end, and Convertion only turns on the OK button, with no timer and no header or
        /// description set.
        /// </summary>
        public enum Mode { Announce, Start, Finish, Convertion };

        private const string HalloweenStartTimerTag = "events/halloween/start_timer";
        private const string HalloweenEndTimerTag = "events/halloween/end_timer";
        private const string HalloweenAnnouncementTag = "events/halloween/announcement";
        private const string HalloweenStartTag = "events/halloween/start";
        private const string HalloweenEndWarningTag = "events/halloween/end_warning";
        private const string AnalyticsTag = "event_description";

        [SerializeField] private Text _header;
        [SerializeField] private Text _timer;
        [SerializeField] private Text _description;
        [SerializeField] private GameObject _infoButton;
        [SerializeField] private GameObject _fbButton;
        [SerializeField] private GameObject _vkButton;
        [SerializeField] private GameObject _lineButton;
        [SerializeField] private GameObject _openButton;
        [SerializeField] private GameObject _okButton;
        [SerializeField] private HalloweenObject _halloweenBehaviour;

        private Mode _mode;

        /// <summary>
        /// The mode has to be stored here before the popup is shown, because OnShow reads _mode;
        /// the prefab is loaded by path and the caller gets its component.
        /// </summary>
        public static HalloweenInfoPopup Create(Mode mode)
        {
            var popup = UIUtils.InstantinateElement("UI/Popups/HalloweenInfoPopup").GetComponent<HalloweenInfoPopup>();
            popup._mode = mode;
            return popup;
        }

        public override void OnShow()
        {
            base.OnShow();

            Debug.LogFormat("[HALLOWEEN] info popup on show {0}", _mode);

            // Paired with the removal in OnHide, so a hidden popup is not closed by later festival
            // updates.
            _halloweenBehaviour._onMailMessageReceived += Close;



            switch(_mode)
            {
                case Mode.Announce:
                    _header.text = Localization.GetText(HalloweenStartTimerTag);
                    _description.text = Localization.GetText(HalloweenAnnouncementTag);
                    // The countdown is read from the festival once; after that the coroutine
                    // counts down locally and does not ask the festival again.
                    StartCoroutine(TimerCoroutine(MenuContext.FestivalManager.GetFestival<HalloweenFestival>().StartCountdown()));
                    ShowInfoButton();
                    break;
                case Mode.Start:
                    _header.text = Localization.GetText(HalloweenEndTimerTag);
                    _description.text = Localization.GetText(HalloweenStartTag);
                    ShowInfoButton();
                    _openButton.SetActive(true);
                    StartCoroutine(TimerCoroutine(MenuContext.FestivalManager.GetFestival<HalloweenFestival>().EndCountdown()));
                    break;
                case Mode.Finish:
                    _header.text = Localization.GetText(HalloweenEndTimerTag);
                    _description.text = Localization.GetText(HalloweenEndWarningTag);
                    _openButton.SetActive(true);
                    StartCoroutine(TimerCoroutine(MenuContext.FestivalManager.GetFestival<HalloweenFestival>().EndCountdown()));
                    break;
                case Mode.Convertion:
                    _okButton.SetActive(true);
                    break;
            }

        }

        public override void OnHide()
        {
            _halloweenBehaviour._onMailMessageReceived -= Close;
            base.OnHide();
        }

        /// <summary>
        /// The URL is fetched from the festival at click time, so the popup holds no link of its
        /// own.
        /// </summary>
        public void OnInfoButtonClick()
        {
            AnalyticsUtils.TrackHalloweenSocialClick(AnalyticsTag);
            string url = MenuContext.FestivalManager.GetFestival<HalloweenFestival>().GetSocialLink();
            Application.OpenURL(url);
        }

        /// <summary>
        /// Closes this popup first, then switches to the Halloween screen with an empty argument.
        /// </summary>
        public void OnOpenButtonClick()
        {
            Close();
            UIScreen.Show(ScreensManager.Screens.Halloween, string.Empty);
        }

        /// <summary>
        /// Turns on the info button plus one social button chosen by the localization language:
        /// "ru" enables _vkButton, "ja" enables _lineButton, and any other language enables
        /// _fbButton.
        /// </summary>
        private void ShowInfoButton()
        {
            _infoButton.SetActive(true);
            switch (Localization.language)
            {
                case "ru":
                    _vkButton.SetActive(true);
                    break;
                case "ja":
                    _lineButton.SetActive(true);
                    break;
                default:
                    _fbButton.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Subtracts one second per wait instead of reading elapsed time. With time 2.5 the label
        /// shows 2.5, then 1.5, then 0.5, and the popup closes after three waits. A time of zero or
        /// less closes the popup at once.
        /// </summary>
        private IEnumerator TimerCoroutine(float time)
        {
            float left = time;

            while (left > 0f)
            {
                _timer.text = UIUtils.GetStringForSeconds(left);

                yield return new WaitForSeconds(1f);
                --left;
            }

            Debug.LogFormat("[HALLOWEEN] info popup timer coroutine close {0}", _mode);
            Close();
        }
    }
}
