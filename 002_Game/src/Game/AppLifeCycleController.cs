/*
 * Keeps one app-wide state driven by mail. Gameplay start sets Gameplay, gameplay end or a reload
 * request sets Reloading, and a screen change sets Menu. Loading scene 0 sets Initialization. Each
 * real change starts or stops the popup notification service and broadcasts
 * AppLifeCycleStateChanged to listeners such as the birthday controller. The first instance
 * survives scene loads, and later ones destroy themselves.
 */
using System;

using UnityEngine;

using Game.Mail;

namespace Game {
    public class AppLifeCycleController : MonoBehaviour,
        IMailSubscriber<ScreenChangedMessage>,
        IMailSubscriber<ApplicationReloadingMessage>,
        IMailSubscriber<GameplayStartedMessage>,
        IMailSubscriber<GameplayFinishedMessage> {
        private ApplicationState _currentState;
        /// <summary>
        /// Set by the first Awake. GetAppState reads through it, so it needs a live instance.
        /// </summary>
        private static AppLifeCycleController _instance = null;

        public static ApplicationState GetAppState() {
            return _instance.CurrentState;
        }

#region MailReceiving
        public void MailReceived(GameplayStartedMessage mail) {
            CurrentState = ApplicationState.Gameplay;
        }

        public void MailReceived(GameplayFinishedMessage mail) {
            CurrentState = ApplicationState.Reloading;
        }

        public void MailReceived(ApplicationReloadingMessage mail) {
            CurrentState = ApplicationState.Reloading;
        }

        /// <summary>
        /// Screen changes are frequent; this check skips the setter when the state is already Menu.
        /// </summary>
        public void MailReceived(ScreenChangedMessage mail) {
            if (CurrentState != ApplicationState.Menu) {
                CurrentState = ApplicationState.Menu;
            }
        }
#endregion

        /// <summary>
        /// Unity calls this after a scene loads; scene index 0 resets the state to Initialization.
        /// </summary>
        private void OnLevelWasLoaded(int idx) {
            if (idx == 0) {
                CurrentState = ApplicationState.Initialization;
            }
        }

        /// <summary>
        /// A second copy, for example from reloading a scene that contains this object, destroys
        /// itself so only the first one stays.
        /// </summary>
        private void Awake() {
            if (_instance == null) {
                CurrentState = ApplicationState.Initialization;
                DontDestroyOnLoad(gameObject);
                _instance = this;
            }
            else {
                Destroy(gameObject);
            }
        }

        private void Start() {
            MailMessenger.Subscribe<ScreenChangedMessage>(this);
            MailMessenger.Subscribe<ApplicationReloadingMessage>(this);
            MailMessenger.Subscribe<GameplayFinishedMessage>(this);
            MailMessenger.Subscribe<GameplayStartedMessage>(this);

            PlayerPopupNotifications = new PlayerPopupNotificationsService();
        }

        private void Destroy() {
            MailMessenger.Unsubscribe<ScreenChangedMessage>(this);
            MailMessenger.Unsubscribe<ApplicationReloadingMessage>(this);
            MailMessenger.Unsubscribe<GameplayFinishedMessage>(this);
            MailMessenger.Unsubscribe<GameplayStartedMessage>(this);
        }

        /// <summary>
        /// Runs before the new value is stored and before the mail goes out. Starting the service
        /// here therefore subscribes it in time to receive the Menu mail that enables its popup
        /// checks.
        /// </summary>
        private void ProcessStateChange(ApplicationState prev, ApplicationState current) {
            if (current == ApplicationState.Menu) {
                PlayerPopupNotifications.Start();
            }
            else {
                PlayerPopupNotifications.Stop();
            }
        }

        public PlayerPopupNotificationsService PlayerPopupNotifications;

        /// <summary>
        /// Equal values are ignored. On a change, the setter calls ProcessStateChange, stores the
        /// value, then sends the mail, in that order.
        /// </summary>
        private ApplicationState CurrentState {
            get {
                return _currentState;
            }
            set {
                if (_currentState != value) {
                    ProcessStateChange(_currentState, value);

                    _currentState = value;
                    MailMessenger.AddMessageToInbox(new AppLifeCycleStateChanged(value));
                }
            }
        }
    }
}
