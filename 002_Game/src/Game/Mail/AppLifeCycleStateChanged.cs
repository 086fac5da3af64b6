/*
 * Mail carrying the new application state, sent as an immediate notification each time
 * AppLifeCycleController changes state.
 */
using Game;

namespace Game.Mail {
    public class AppLifeCycleStateChanged : MailMessage {

        public ApplicationState NewState { get; private set; }

        public AppLifeCycleStateChanged(ApplicationState newState) : base(StorageType.IMMEDIATE_NOTIFICATION) {
            NewState = newState;
        }
    }
}
