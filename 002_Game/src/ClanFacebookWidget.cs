/*
 * Shows a Facebook connect widget only while the player is not logged in to Facebook. A click
 * requests friends permission, then starts login. Success re-runs Setup, failure shows a localized
 * error popup, and a link-changed mail message also re-runs Setup.
 */
using Facebook.Unity;
using Game.Core;
using Game.Localization;
using Game.Mail;
using MVCS.View;
using Scripts.Utils;

public class ClanFacebookWidget : Widget, IMailSubscriber<FacebookLinkChangedMailMessage>
{
	private Holder _facebookLoginHolder;
	private const string _facebookFailedLinkingTag = "error/fb_link_failed";

	private void Start()
	{
		MailMessenger.Subscribe(this);
		Setup();
	}

	protected override void OnDestroy()
	{
		MailMessenger.Unsubscribe(this);
		// The login holder is only assigned after a click, and it is released here together with
		// the mail subscription.
		_facebookLoginHolder.SafeRelease();
		base.OnDestroy();
	}

	private void Setup()
	{
		gameObject.SetActive(!FB.IsLoggedIn);
	}

	public void ClickFacebook()
	{
		MenuContext.FacebookService.RequireFriendsPermission();
		_facebookLoginHolder = MenuContext.FacebookService.LoginFacebook(Setup, FailedConnectToFacebook, null);
	}
	private void FailedConnectToFacebook()
	{
		GameUI.ErrorPopup.Create(null, string.Empty, Localization.GetText(_facebookFailedLinkingTag), Localization.GetText("OK", true), true);
	}

	public void MailReceived(FacebookLinkChangedMailMessage message)
	{
		Setup();
	}
}
