/*
 * Starts AppsFlyer tracking when the controller begins, then sends a "flush" event on each resume
 * message until End unsubscribes.
 */
using Game.Core;
using Game.Mail;

public class AppsFlyerStartUp : Controller {
	public override void Begin() {
		AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID ("YOUR_APP_ID");
		AppsFlyer.trackAppLaunch ();
		
		MailMessenger.Subscribe<AppPauseMessage>(this);
	}
	
	public override void End() {
		MailMessenger.Unsubscribe<AppPauseMessage>(this);
	}

	public override void MailReceived(AppPauseMessage message) {
		// Only a resume sends the event; pausing sends nothing.
		if (message.Pause == false)
			AppsFlyer.trackEvent("flush", (string)null);
	}
}
