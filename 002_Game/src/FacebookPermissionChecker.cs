/*
 * Watches for a declined Facebook friends permission and offers a dialog to ask for it again.
 * Friend sync and permission update messages start a check. If the user is logged in and the
 * "user_friends" status is False, the checker tries to show the dialog, which is allowed only on
 * the Squad, Clan, Duel or League screens. When the dialog cannot be shown,
 * _tryShowAfterScreenChanged stays set, so each later screen change retries until the dialog has
 * appeared.
 */
using Facebook.Unity;
using Game.Core;
using Game.Localization;
using Game.Mail;
using GameUI;
using UnityEngine;

public class FacebookPermissionChecker : Service, 
	IMailSubscriber<FriendsSyncedMailMessage>, 
	IMailSubscriber<ScreenChangedMessage>,
	IMailSubscriber<FacebookPermissionsUpdated>
{
	private const string _facebookFriendsPermissionDeclinedTag = "error/fb_friends_failed";
	private const string _contactSupportTag = "hangar/fb_friends_access_button";

	/// <summary>
	/// Set while a needed dialog could not be shown. It is cleared once the dialog appears.
	/// </summary>
	private bool _tryShowAfterScreenChanged;

	public override void Begin()
	{
		MailMessenger.Subscribe<FriendsSyncedMailMessage>(this);
		MailMessenger.Subscribe<ScreenChangedMessage>(this);
		MailMessenger.Subscribe<FacebookPermissionsUpdated>(this);
	}

	public override void End()
	{
		MailMessenger.Unsubscribe<FriendsSyncedMailMessage>(this);
		MailMessenger.Unsubscribe<ScreenChangedMessage>(this);
		MailMessenger.Unsubscribe<FacebookPermissionsUpdated>(this);
	}

	public void MailReceived(FriendsSyncedMailMessage message)
	{
		CheckPermission();
	}

	public void MailReceived(FacebookPermissionsUpdated message)
	{
		CheckPermission();
	}

	public void MailReceived(ScreenChangedMessage message)
	{
		if (_tryShowAfterScreenChanged)
			CheckPermission();
	}

	private void CheckPermission()
	{
		// The flag changes only when the permission is found declined. It becomes true when the
		// dialog could not be shown and false when it was shown.
		if (FB.IsLoggedIn && MenuContext.FacebookService.GetPermissionStatus("user_friends") == FacebookService.PermissionStatus.False)
			_tryShowAfterScreenChanged = !ShowNoPermissionDialogIfCan();
	}

	private bool ShowNoPermissionDialogIfCan()
	{
		// Returns false when the UI root, the screens manager or the current screen is missing,
		// which leaves the retry flag set.
		if (!MenuContext.CoreGameUI.IsPresent || MenuContext.CoreGameUI.UIRoot.ScreensManager == null || MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen == null)
			return false;
		
		switch (MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType)
		{
			case ScreensManager.Screens.Squad:
			case ScreensManager.Screens.Clan:
			case ScreensManager.Screens.Duel:
			case ScreensManager.Screens.League:
				break;
			default:
				return false;
		}

		var parameters = new UniversalPopupParameters
		{
			MainText = Localization.GetText(_facebookFriendsPermissionDeclinedTag, false),
			HideButton = false,
			DialogType = UniversalPopupParameters.PopupType.DialogWithUnclickableBg,
			Buttons = new []
			{
				new ButtonForPopupParameters
				{
					Text = Localization.GetText(_contactSupportTag, true),
					Decision = ButtonDecisionColor.Good,
					OnClick = () =>
					{
						// Marks the friends permission as required, then starts a Facebook login
						// with no callbacks.
						MenuContext.FacebookService.RequireFriendsPermission();
						MenuContext.FacebookService.LoginFacebook(null, null, null);
					},
				},
				new ButtonForPopupParameters
				{
					Text = Localization.GetText("OK", true)
				}
			}
		};

		UniversalPopup.Create(parameters);

		return true;
	}
}
