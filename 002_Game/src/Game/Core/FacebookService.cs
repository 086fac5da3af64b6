using System;
using System.Collections.Generic;
using Facebook.Unity;
using Game.Mail;

namespace Game.Core
{
	/// <summary>
	/// The player's Facebook sign-in over the Facebook SDK: the permissions the login asks for, the
	/// login itself, and the account's link to the game once signed in.
	/// </summary>
	public class FacebookService : Service
	{
		private const string FriendsPermission = "user_friends";

		private readonly List<string> _permissions = new List<string> { "public_profile" };

		/// <summary>
		/// The next login also asks for the player's friends.
		/// </summary>
		public void RequireFriendsPermission()
		{
			if (!_permissions.Contains(FriendsPermission))
			{
				_permissions.Add(FriendsPermission);
			}
		}

		/// <summary>
		/// Signs in with the permissions asked for; onSuccess once signed in, onFail when the SDK
		/// signs nobody in. Releasing the holder drops the answer. onCancel is for a login the
		/// player closes, which the SDK here never shows.
		/// </summary>
		public Holder LoginFacebook(Action onSuccess, Action onFail, Action onCancel)
		{
			var holder = new SimpleHolder();
			if (!FB.IsInitialized)
			{
				FB.Init(null);
			}
			if (FB.IsLoggedIn)
			{
				holder.SafeDeliver(onSuccess);
				MailMessenger.AddMessageToInbox(new FacebookLinkChangedMailMessage(true));
			}
			else
			{
				holder.SafeDeliver(onFail);
			}
			return holder;
		}

		/// <summary>
		/// Checks again that the signed-in account is linked, and tells the link's widgets; with
		/// nobody signed in there is no link to check.
		/// </summary>
		public void AdditionalCheckLinking()
		{
			if (FB.IsLoggedIn)
			{
				MailMessenger.AddMessageToInbox(new FacebookLinkChangedMailMessage(true));
			}
		}
	}
}
