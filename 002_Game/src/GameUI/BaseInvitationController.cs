using System;
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using Game.Mail;
using Game.Network;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// What the invitation controllers share: the invites already shown, the one parked until a
	/// screen shows, the client compatibility check and the timed popup (ShowInvitation) with its
	/// countdown, which closes it when the invite runs out.
	/// </summary>
	public abstract class BaseInvitationController : Controller, IMailSubscriber<ScreenChangedMessage>
	{
		protected readonly HashSet<string> _shownInvites = new HashSet<string>();

		protected InviteMailMessage _pendingInviteMailMessage;

		private Coroutine _invitation;
		private ConfirmationPopupWithPlayerInfo _popup;

		public override void Begin()
		{
			base.Begin();
			SubscribeToEvents();
		}

		public override void End()
		{
			UnsibscribeFromEvents();
			HidePopup();
			base.End();
		}

		protected virtual void SubscribeToEvents()
		{
			MailMessenger.Subscribe<ScreenChangedMessage>(this);
		}

		protected virtual void UnsibscribeFromEvents()
		{
			MailMessenger.Unsubscribe<ScreenChangedMessage>(this);
		}

		/// <summary>
		/// A screen has shown: an invite parked before any screen is replayed.
		/// </summary>
		public abstract void MailReceived(ScreenChangedMessage message);

		/// <summary>
		/// The popup of the invite, with the inviter's profile (null: no player panel).
		/// </summary>
		protected abstract ConfirmationPopupWithPlayerInfo ShowInvitation(PlayerProfile invitee);

		/// <summary>
		/// An invite shows once, only over a screen (before any, it is parked until one shows) and
		/// never over the matchmaking screen.
		/// </summary>
		protected virtual bool InviteCanBeShown(InviteMailMessage message)
		{
			if (MenuContext.CoreGameUI == null || !MenuContext.CoreGameUI.IsPresent || MenuContext.CoreGameUI.UIRoot == null
				|| MenuContext.CoreGameUI.UIRoot.ScreensManager == null || MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen == null)
			{
				_pendingInviteMailMessage = message;
				return false;
			}
			if (_shownInvites.Contains(message.InviteId))
				return false;
			return !(MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen is MatchmakingScreen);
		}

		/// <summary>
		/// Same store and same game version; a version that doesn't parse is not compatible.
		/// </summary>
		protected bool CheckClientCompatibility(string version, string platform)
		{
			try
			{
				return platform == NetworkManager.instance.platform && new Version(version) == new Version(NetworkManager.instance.gameVersion);
			}
			catch (Exception)
			{
				return false;
			}
		}

		protected int GetSecondsLeft(DateTime actualTo)
		{
			return (int)(actualTo - ServerTimeUtils.LocalTimeFromServerTime()).TotalSeconds;
		}

		/// <summary>
		/// Shows the invitation's popup in place of one shown before, counting down to its end.
		/// </summary>
		protected void SetCurrentInvintation(UnifiedInviteToSquad invitation)
		{
			HidePopup();
			_invitation = ApplicationContext.CoroutineRunner.Start(ShowInvitationWithTimer(invitation.ActualTo, invitation.Inviter));
		}

		protected void StopInvitationCoroutine()
		{
			if (_invitation != null)
			{
				ApplicationContext.CoroutineRunner.Stop(_invitation);
				_invitation = null;
			}
		}

		protected void SetLockPopupCloseButton(bool lockButtons)
		{
			if (_popup != null)
				_popup.LockCloseButtons(lockButtons);
		}

		protected void HidePopup()
		{
			StopInvitationCoroutine();
			if (_popup != null)
			{
				_popup.LockCloseButtons(false);
				_popup.Close();
				_popup = null;
			}
		}

		private IEnumerator ShowInvitationWithTimer(DateTime actualTo, PlayerProfile invitee)
		{
			_popup = ShowInvitation(invitee);
			int secondsLeft;
			do
			{
				secondsLeft = GetSecondsLeft(actualTo);
				_popup.SetTimer(UIUtils.GetStringForSeconds(secondsLeft));
				yield return new WaitForEndOfFrame();
			}
			while (secondsLeft > 0);
			_invitation = null;
			HidePopup();
		}
	}
}
