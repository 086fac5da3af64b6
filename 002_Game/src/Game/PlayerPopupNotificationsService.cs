/*
 * Shows pending rate-me and level-up popups while the app is in the menu. Started subscribes to
 * state mail and to player events, each of which calls CheckPopups; Stopped removes them and
 * clears the menu flag. CheckPopups acts only when that flag is set and the player is loaded, and
 * it parses the inbox before checking either popup.
 */
using Game.Mail;

namespace Game {
    public class PlayerPopupNotificationsService : GameService,
        IMailSubscriber<AppLifeCycleStateChanged> {
        /// <summary>
        /// True from a Menu state mail until the next non-Menu mail or Stop.
        /// </summary>
        private bool _isInAppropriateState;

        public override void Started() {
            base.Started();

            MailMessenger.Subscribe<AppLifeCycleStateChanged>(this);

            Player.playerLevelUpEvent += CheckPopups;
            Player.playerLoadedEvent += CheckPopups;
            Player.playerRateMeEvent += CheckPopups;
            Player.playerParamsChangedEvent += CheckPopups;
        }

        public override void Stopped() {
            base.Stopped();

            MailMessenger.Unsubscribe<AppLifeCycleStateChanged>(this);

            Player.playerLevelUpEvent -= CheckPopups;
            Player.playerLoadedEvent -= CheckPopups;
            Player.playerRateMeEvent -= CheckPopups;
            Player.playerParamsChangedEvent -= CheckPopups;

            _isInAppropriateState = false;
        }

        public void MailReceived(AppLifeCycleStateChanged mail) {
            if (mail.NewState == ApplicationState.Menu) {
                // Only the move into Menu triggers a check; repeated Menu mail does not.
                if (!_isInAppropriateState) {
                    _isInAppropriateState = true;
                    CheckPopups();
                }
            }
            else {
                _isInAppropriateState = false;
            }
        }

        private void CheckPopups() {
            if (_isInAppropriateState && Player.isLoaded) {
                Player.ParseInbox();
                CheckRateMePopup();
                CheckAndShowLevelUp();
            }
        }

        private void CheckRateMePopup() {
            if (Player.isNeedShowRateMe) {
                // Cleared before the popup is created, so later player events do not open it
                // again.
                Player.isNeedShowRateMe = false;
                GameUI.RateMePopup.Create();
            }
        }

        private void CheckAndShowLevelUp() {
            if (Player.lastLevelUpInfo != null && !Player.lastLevelUpInfo.used) {
                GameUI.LevelUpPopup.Create(null, null);
            }
        }
    }
}
