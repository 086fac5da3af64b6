/*
 * Settings and account popup that shows the player's name and battle tag, toggles for sound, music
 * and lock-target, and connect or disconnect controls for the platform game service and Facebook.
 * OnShow subscribes to three mail message types and the name-changed event, then fills every view
 * from the current state. Mail handlers and button callbacks later rewrite the same labels, so the
 * texts follow logins and logouts from any source. OnHide and OnDestroy both remove the
 * subscriptions, and OnHide also releases the holders kept for pending Facebook requests.
 */
using System;
using Core.State.States;
using Facebook.Unity;
using Game.Core;
using Game.Core.State;
using Game.Localization;
using Game.State.States;
using GCManager.Messages;
using GCSdk;
using Mafia.HangarPopup;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

namespace GameUI
{
    public class MenuPopup : Window, Game.Mail.IMailSubscriber<GCManager.SocialAuthenticateSuccessMessage>, Game.Mail.IMailSubscriber<Game.Mail.FacebookLinkChangedMailMessage>, Game.Mail.IMailSubscriber<GCManager.SocialLogOutSuccessMessage>
    {
        /// <summary>
        /// Keys passed to Localization.GetText; the single disconnect key labels both the
        /// game-service button and the Facebook button.
        /// </summary>
        const string _connectGPGSTag = "Connect GPGS";
        const string _connectGCTag = "hangar/menu/button_GC_connect";
        const string _GCProfileTag = "hangar/menu/button_GC";
        const string _connectFbTag = "hangar/menu/button_link_fb";
        const string _disconnectTag = "hangar/menu/button_unlink_fb";
        const string _fbLinkedTag = "hangar/menu/fb_linked";
        const string _fbNotLinkedTag = "hangar/menu/fb_not_linked";
        const string _fbFailedLinkingTag = "error/fb_link_failed";
        const string _yourIdTag = "clan/your_id_field";
        const string _areYouSureTag = "AreYouSure";

        [SerializeField]
        private Text _nameText;
        [SerializeField]
        private Text _idText;
        [SerializeField]
        private Text _facebookStatus;
        [SerializeField]
        private Text _facebookProfileName;
        [SerializeField]
        private Text _facebookButtonText;
        [SerializeField]
        private GameObject _socialNetworkButton;
        [SerializeField]
        private GameObject _connectGPGSButton;
        [SerializeField]
        private GameObject _achievementsButton;
        [SerializeField]
        private Text _connectGPGSText;
        [SerializeField]
        private GameObject _connectGCButton;
        [SerializeField]
        private Text _connectGCText;
        [SerializeField]
        private GameObject _soundOnIcon;
        [SerializeField]
        private GameObject _soundOffIcon;
        [SerializeField]
        private GameObject _musicOnIcon;
        [SerializeField]
        private GameObject _musicOffIcon;
        [SerializeField]
        private GameObject _lockTargetOnIcon;
        [SerializeField]
        private GameObject _lockTargetOffIcon;
        [SerializeField]
        private Toggle _soundToggle;
        [SerializeField]
        private Toggle _musicToggle;
        [SerializeField]
        private Toggle _lockTargetToggle;

        /// <summary>
        /// Holders returned by the Facebook service for the name load and the login; they are kept
        /// so OnHide can release them with SafeRelease.
        /// </summary>
        private Game.Core.Holder _facebookNameHolder;
        private Game.Core.Holder _facebookLoginHolder;


        /// <summary>
        /// Instantiates the popup prefab from its resource path and returns the MenuPopup component
        /// on it.
        /// </summary>
        public static MenuPopup Create()
        {
            var item = UIUtils.InstantinateElement("UI/Popups/MenuPopup").GetComponent<MenuPopup>();
            return item;
        }

        public override void OnShow()
        {
            base.OnShow();
            // These subscriptions are paired with Unsubscribe, which runs from both OnHide and
            // OnDestroy.
            Game.Mail.MailMessenger.Subscribe<GCManager.SocialAuthenticateSuccessMessage>(this);
            Game.Mail.MailMessenger.Subscribe<Game.Mail.FacebookLinkChangedMailMessage>(this);
            Game.Mail.MailMessenger.Subscribe<GCManager.SocialLogOutSuccessMessage>(this);
            Player.playerNameChangedEvent += SetPlayerName;
            // SetPlayerName is called directly so the name label is filled without waiting for the
            // event to fire.
            SetPlayerName();
            // When there is no battle tag, the whole id line is hidden rather than showing the
            // "your id" prefix on its own.
            if (!string.IsNullOrEmpty(Player.battleTag))
                _idText.text = Localization.GetText(_yourIdTag, false) + " " + Player.battleTag;
            else
                _idText.gameObject.SetActive(false);

            // Setting isOn on a Toggle invokes its onValueChanged listeners when the value
            // changes. The current sound flag is therefore saved and sound is muted while the
            // lock-target and music toggles are set, then the saved state is restored.
            bool isSoundEnabled = UISoundsController.instance.isSoundEnabled;
            UISoundsController.instance.MuteSound(true);
            _lockTargetToggle.isOn = Player.showLockChangeTarget;
            _musicToggle.isOn = MusicController.instance.isMusicEnabled;
            UISoundsController.instance.MuteSound(!isSoundEnabled);
            // The sound toggle is set last, after the original mute state has been restored, so it
            // reflects the saved setting.
            _soundToggle.isOn = UISoundsController.instance.isSoundEnabled;

            // While signed in, the game-service button reads as disconnect and the achievements
            // button is shown; otherwise it reads as connect and achievements are hidden.
            if (Social.localUser.authenticated)
            {
                _connectGPGSText.text = Localization.GetText(_disconnectTag);
                _achievementsButton.SetActive(true);
            }
            else
            {
                _connectGPGSText.text = Localization.GetText(_connectGPGSTag);
                _achievementsButton.SetActive(false);
            }

            // The game-service button is shown in either state; the GC button is not changed here.
            _connectGPGSButton.SetActive(true);

            SetupSocialButton();

            // When logged in without a cached name, the name is loaded asynchronously and its
            // holder is kept. Otherwise the cached name is used directly, and SetupSocialName
            // hides the label anyway when not logged in.
            if (FB.IsLoggedIn && string.IsNullOrEmpty(MenuContext.FacebookService.FacebookName))
            {
                _facebookNameHolder = MenuContext.FacebookService.LoadMyName(SetupSocialName, null);
            }
            else
            {
                SetupSocialName(MenuContext.FacebookService.FacebookName);

            }
            MenuContext.FacebookService.AdditionalCheckLinking();
        }

        void Unsubscribe()
        {
            Game.Mail.MailMessenger.Unsubscribe<GCManager.SocialAuthenticateSuccessMessage>(this);
            Game.Mail.MailMessenger.Unsubscribe<Game.Mail.FacebookLinkChangedMailMessage>(this);
            Game.Mail.MailMessenger.Unsubscribe<GCManager.SocialLogOutSuccessMessage>(this);
            Player.playerNameChangedEvent -= SetPlayerName;
        }

        public override void OnHide()
        {
            Unsubscribe();
            // SafeRelease takes the fields by ref so each holder can be released and the field
            // itself reset.
            Game.Core.Holder.SafeRelease(ref _facebookNameHolder);
            Game.Core.Holder.SafeRelease(ref _facebookLoginHolder);

            base.OnHide();
        }

        public override void OnDestroy()
        {
            // Unsubscribe is repeated here so the subscriptions also end when the popup is
            // destroyed without going through OnHide.
            Unsubscribe();

            _soundToggle = null;
            _musicToggle = null;
            _lockTargetToggle = null;
            _idText = null;
            _facebookStatus = null;
            _facebookProfileName = null;
            _facebookButtonText = null;
            _socialNetworkButton = null;
            _connectGPGSButton = null;
            _achievementsButton = null;
            _connectGPGSText = null;
            _connectGCButton = null;
            _connectGCText = null;
            _soundOnIcon = null;
            _soundOffIcon = null;
            _musicOnIcon = null;
            _musicOffIcon = null;
            _lockTargetOnIcon = null;
            _lockTargetOffIcon = null;

            base.OnDestroy();
        }

        /// <summary>
        /// Mirrors the signed-in branch of OnShow, so the labels update when authentication
        /// completes while the popup is open.
        /// </summary>
        public void MailReceived(GCManager.SocialAuthenticateSuccessMessage message)
        {
            _connectGPGSText.text = Localization.GetText(_disconnectTag);
            _achievementsButton.SetActive(true);
        }

        /// <summary>
        /// Mirrors the signed-out branch of OnShow.
        /// </summary>
        public void MailReceived(GCManager.SocialLogOutSuccessMessage message)
        {
            _connectGPGSText.text = Localization.GetText(_connectGPGSTag);
            _achievementsButton.SetActive(false);
        }

        public void MailReceived(Game.Mail.FacebookLinkChangedMailMessage message)
        {
            // Only an unlink is handled, by clearing the name and resetting the button texts; a
            // link message changes nothing here.
            if (!message.IsLinked)
            {
                SetupSocialName(string.Empty);
                SetupSocialButton();
            }
        }

        public void ChangeSound(bool state)
        {
            // With no sound controller, both the mute and the icon swap are skipped, so the icons
            // change only together with the setting. state true means sound on, so MuteSound
            // receives its negation.
            if (UISoundsController.instance != null)
            {
                UISoundsController.instance.MuteSound(!state);
                _soundOnIcon.SetActive(state);
                _soundOffIcon.SetActive(!state);
            }
        }

        public void ChangeMusic(bool state)
        {
            if (MusicController.instance != null)
            {
                MusicController.instance.MuteMusic(!state);
                _musicOnIcon.SetActive(state);
                _musicOffIcon.SetActive(!state);
            }
        }

        public void ChangeLockTarget(bool state)
        {
            // Unlike sound and music, this writes the player setting directly, with no controller
            // to check.
            Player.showLockChangeTarget = state;
            _lockTargetOnIcon.SetActive(state);
            _lockTargetOffIcon.SetActive(!state);
        }

        public void ClickConnectGameNetworkGPGS()
        {
            // When signed in, asks for confirmation (empty title) before logging out; otherwise
            // starts authentication, passing true.
            if (MenuContext.GCManager.IsSocialAuthenticated())
                UniversalPopup.CreateConfirmation(string.Empty, Localization.GetText(_areYouSureTag, false), () => MenuContext.GCManager.LogOut());
            else
                MenuContext.GCManager.Authenticate(true);
        }


        public void ClickConnectGameNetworkGC()
        {
            // Unlike the GPGS button, a signed-in click opens achievements instead of offering a
            // logout.
            if (MenuContext.GCManager.IsSocialAuthenticated())
                ClickAchievements();
            else
                MenuContext.GCManager.Authenticate(true);
        }

        public void ClickAchievements()
        {
            if (MenuContext.GCManager.IsSocialAuthenticated())
            {
                // The popup is closed before the platform achievements UI is shown; when not
                // authenticated, nothing happens.
                Close();
                Social.ShowAchievementsUI();
            }
        }

        public void ClickFacebook()
        {
            // When logged in, logs out and clears the name and button texts in the callback.
            // Otherwise it logs in and keeps the holder. On success it updates the button texts
            // and starts a name load, with an empty failure callback, which overwrites
            // _facebookNameHolder. On failure it shows an error popup.
            if (FB.IsLoggedIn)
            {
                MenuContext.FacebookService.LogoutFacebook(() =>
                {
                    SetupSocialName(string.Empty);
                    SetupSocialButton();
                }, false);
            }
            else
            {
                _facebookLoginHolder = MenuContext.FacebookService.LoginFacebook(() =>
                {
                    SetupSocialButton();
                    _facebookNameHolder = MenuContext.FacebookService.LoadMyName(SetupSocialName, () =>{});
                }, FailedConnectToFacebook, null);
            }


        }

        public void ClickName()
        {
            ChangeNicknamePopup.Create();
        }

        public void ClickAbout()
        {
            AboutPopup.Create();
        }

        public void ClickBug()
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Support);
        }

        public void ClickCopyToClipboard()
        {
            Clipboard.CopyString(Player.battleTag);
        }

        void FailedConnectToFacebook()
        {
            // Error popup with an empty title, the localized link-failed text and an OK button.
            ErrorPopup.Create(null, string.Empty, Localization.GetText(_fbFailedLinkingTag, false), Localization.GetText("OK"));
        }

        private void SetupSocialButton()
        {
            // The labels depend only on FB.IsLoggedIn at the moment of the call, not on any
            // message contents.
            if (FB.IsLoggedIn)
            {
                _facebookStatus.text = Localization.GetText(_fbLinkedTag, false);
                _facebookButtonText.text = Localization.GetText(_disconnectTag);
            }
            else
            {
                _facebookStatus.text = Localization.GetText(_fbNotLinkedTag, false);
                _facebookButtonText.text = Localization.GetText(_connectFbTag);
            }
        }

        private void SetupSocialName(string name)
        {
            // The name label is shown only while logged in. When logged out, the name argument is
            // ignored and the label is hidden with its old text left in place.
            if (FB.IsLoggedIn)
            {
                _facebookProfileName.gameObject.SetActive(true);                
                _facebookProfileName.text = name;
            }
            else
            {
                _facebookProfileName.gameObject.SetActive(false);                
            }
        }

        void SetPlayerName()
        {
            _nameText.text = Player.name;
        }
    }
}
