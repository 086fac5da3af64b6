/*
 * Builds the lunar festival info popup, whose content depends on a Mode chosen at creation. Create
 * instantiates the prefab and stores the mode, and OnShow then reads it to fill the header and
 * description and turn on buttons. In the Announce, Start, Finish and Beginner modes, OnShow also
 * starts a one-second countdown that closes the popup when it runs out. While the popup is shown,
 * a mail-message event from the festival behaviour also closes it. OnHide removes that handler.
 */
using Game.Core;
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Localization;
using UnityEngine.UI;

namespace GameUI
{
    public class FestivalInfoPopup : Window
    {
        private const string StartTimerTag = "events/lunar/start_timer";

        private const string EndTimerTag = "events/lunar/end_timer";

        private const string AnnouncementTag = "events/lunar/announcement";

        private const string StartTag = "events/lunar/start_text";

        private const string EndWarningTag = "events/lunar/end_warning";

        private const string BeginnerTag = "events/lunar/noob";

        private const string AnalyticsTag = "event_description";

        [SerializeField]
        private Text _header;

        [SerializeField]
        private Text _timer;

        [SerializeField]
        private Text _description;

        [SerializeField]
        private Text _startBonus;

        [SerializeField]
        private GameObject _infoButton;

        [SerializeField]
        private GameObject _fbButton;

        [SerializeField]
        private GameObject _vkButton;

        [SerializeField]
        private GameObject _lineButton;

        [SerializeField]
        private GameObject _openButton;

        [SerializeField]
        private GameObject _okButton;

        [SerializeField]
        private GameObject _currency;

        [SerializeField]
        private FestivalObject _festivalBehaviour;

        private FestivalInfoPopup.Mode _mode;

        public FestivalInfoPopup()
        {
        }

        /// <summary>
        /// The mode must be set here, before the window is shown, because OnShow reads _mode and a
        /// fresh instance would otherwise show Announce, the enum default.
        /// </summary>
        public static FestivalInfoPopup Create(FestivalInfoPopup.Mode mode)
        {
            FestivalInfoPopup component = UIUtils.InstantinateElement("UI/Popups/FestivalInfoPopup").GetComponent<FestivalInfoPopup>();
            component._mode = mode;
            return component;
        }

        public override void OnShow()
        {
            base.OnShow();
            // Unsubscribed in OnHide; the separate delegate built there removes this one because
            // delegates for the same target and method compare equal.
            this._festivalBehaviour._onMailMessageReceived += new Action(this.Close);
            switch (_mode)
            {
                // Announce counts down to the festival start, while Start, Finish and Beginner
                // count down to its end.
                case Mode.Announce:
                    _header.text = Localization.GetText("events/lunar/start_timer", false);
                    _description.text = Localization.GetText("events/lunar/announcement", false);
                    StartCoroutine(TimerCoroutine(MenuContext.FestivalManager.GetFestival<LunarFestival>().StartCountdown()));
                    ShowInfoButton();
                    break;
                case Mode.Start:
                    this._header.text = Localization.GetText("events/lunar/end_timer", false);
                    this._description.text = Localization.GetText("events/lunar/start_text", false);
                    this._startBonus.text = UIUtils.GetFormattedStringForMoney(MenuContext.FestivalManager.GetFestival<LunarFestival>().StartBonus);
                    this.ShowInfoButton();
                    this._openButton.SetActive(true);
                    this._currency.SetActive(true);
                    this.StartCoroutine(this.TimerCoroutine(MenuContext.FestivalManager.GetFestival<LunarFestival>().EndCountdown()));
                    break;
                case Mode.Finish:
                    this._header.text = Localization.GetText("events/lunar/end_timer", false);
                    this._description.text = Localization.GetText("events/lunar/end_warning", false);
                    this.ShowInfoButton();
                    this._openButton.SetActive(true);
                    this.StartCoroutine(this.TimerCoroutine(MenuContext.FestivalManager.GetFestival<LunarFestival>().EndCountdown()));
                    break;
                // Convertion sets no text and starts no timer, so only the OK button or the mail
                // event closes the popup.
                case Mode.Convertion:
                    this._okButton.SetActive(true);
                    break;
                case Mode.Beginner:
                    this._header.text = Localization.GetText("events/lunar/end_timer", false);
                    this._description.text = Localization.GetText("events/lunar/noob", false);
                    this._description.color = Color.white;
                    // Beginner restyles the description only; the Text keeps this colour and size
                    // for the rest of this instance's life.
                    this._description.fontSize = 18;
                    this._okButton.SetActive(true);
                    this.StartCoroutine(this.TimerCoroutine(MenuContext.FestivalManager.GetFestival<LunarFestival>().EndCountdown()));
                    break;
            }
        }

        public override void OnHide()
        {
            this._festivalBehaviour._onMailMessageReceived -= new Action(this.Close);
            base.OnHide();
        }

        public void OnInfoButtonClick()
        {
            AnalyticsUtils.TrackFestivalSocialClick("event_description");
            string socialLink = MenuContext.FestivalManager.GetFestival<LunarFestival>().GetSocialLink();
            Application.OpenURL(socialLink);
        }

        public void OnOpenButtonClick()
        {
            UIScreen.Show(ScreensManager.Screens.Festival, (Dictionary<string, string>)null);
            this.Close();
        }

        private void ShowInfoButton()
        {
            this._infoButton.SetActive(true);
            // Chooses the social button by UI language: "ru" shows the VK one, "ja" the LINE one,
            // and any other language, including unrecognised ones, shows the Facebook one.
            switch (Localization.language)
            {
                case "ru":
                    this._vkButton.SetActive(true);
                    break;
                case "ja":
                    this._lineButton.SetActive(true);
                    break;
                default:
                    this._fbButton.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Counts down in whole-second steps from the given float and closes the popup once the
        /// value is no longer positive. For example, 2.5 shows 2.5, then 1.5, then 0.5, then drops
        /// to -0.5, so the loop exits and Close runs. A starting value of zero or less closes the
        /// popup at once without updating the text.
        /// </summary>
        private IEnumerator TimerCoroutine(float time)
        {
            float left = time;
            while (true)
            {
                if (left > 0f)
                {
                    this._timer.text = UIUtils.GetStringForSeconds(left);
                }
                else
                {
                    break;
                }
                // WaitForSeconds runs on scaled game time, so the displayed countdown follows
                // Time.timeScale.
                yield return new WaitForSeconds(1f);
                --left;
            }
            this.Close();
        }

        public enum Mode
        {
            Announce,
            Start,
            Finish,
            Convertion,
            Beginner,
        }
    }
}
