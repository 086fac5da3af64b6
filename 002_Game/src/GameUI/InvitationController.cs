/*
 * Turns squad invites into a countdown popup. Invite-type squad notifications are converted to
 * InviteMailMessage and handled like mailed invites. Incompatible clients get an automatic
 * rejection request. Invites that arrive before a screen is showing are stored, and the
 * ScreenChangedMessage handler replays them. The remaining invites are filtered and passed through
 * GetInviterInfoTask to ProccessInvitation, which starts the timed popup. Accepting switches the
 * master server to the inviter's, reconnects, and then joins the squad. Begin must run before any
 * rejection is sent, because it creates the request list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Notifications;
using BattleMechs.Client.Api.V1.Squads2;
using BattleMechs.Client.Message;
using GameUI;
using Game.Core;
using Game.Http;
using Game.Localization;
using Game.Mail;
using Game.Network;
using Game.Requests;
using UnityEngine;

namespace GameUI
{
	public class InvitationController : BaseInvitationController, IMailSubscriber<InviteMailMessage>, IMailSubscriber<SquadNotificationReceived>
	{
		private const string _squadPopupTitle = "squad/dialogs_squadinvte_title";
		private const string _squadPopupBody = "squad/dialogs_squadinvte_text";
		private const string _squadPopupOkButton = "squad/dialogs_squadinvte_button2";
		private const string _squadPopupCancelButton = "squad/dialogs_squadinvte_button1";

		/// <summary>
		/// Handle of the running countdown coroutine, non-null while the timed popup is active. It
		/// is cleared when the timer expires or the popup is hidden.
		/// </summary>
		private Coroutine _invitation;
		/// <summary>
		/// Only one deferred invitation is kept, so a newer one overwrites an older one.
		/// </summary>
		private UnifiedInviteToSquad _pendingInvitation;
		/// <summary>
		/// Invitation behind the open popup. AcceptInvitation reads its server address and port,
		/// and JoinSquad reads its squad id.
		/// </summary>
		private UnifiedInviteToSquad _currentInvitation;

		private ConfirmationPopupWithPlayerInfo _popup;
		
		private InviteMailMessage _pendingInviteMailMessage;

		/// <summary>
		/// Rejection requests still in flight. Each removes itself through its completion callback.
		/// The list is null before Begin and after End.
		/// </summary>
		private List<RejectSquadInviteRequest> _requests;

		/// <summary>
		/// InviteIds that passed every filter. This code only adds to the set, so an invite id is
		/// shown at most once per controller.
		/// </summary>
		private HashSet<string> _shownInvites = new HashSet<string>();

		protected override void SubscribeToEvents()
		{
			base.SubscribeToEvents();
			MailMessenger.Subscribe<InviteMailMessage>(this);
			MailMessenger.Subscribe<SquadNotificationReceived>(this);
		}

		protected override void UnsibscribeFromEvents()
		{
			base.UnsibscribeFromEvents();
			MailMessenger.Unsubscribe<InviteMailMessage>(this);
			MailMessenger.Unsubscribe<SquadNotificationReceived>(this);
		}

		/// <summary>
		/// Replays whatever was deferred while no screen was current: first the pending invitation,
		/// then the pending mail message. Each is cleared after its replay.
		/// </summary>
		public override void MailReceived(ScreenChangedMessage message)
		{
			if (_pendingInvitation != null)
			{
				ProccessInvitation(_pendingInvitation);
				_pendingInvitation = null;
			}

			if (_pendingInviteMailMessage != null)
			{
				MailReceived(_pendingInviteMailMessage);
				_pendingInviteMailMessage = null;
			}
		}

		public void MailReceived(SquadNotificationReceived message)
		{
			// Only invite notifications are handled. Other types are left unread for other
			// subscribers.
			if (message.NotificationType == SquadNotificationReceived.Type.SquadInviteReceived)
			{
				MailMessenger.MarkMessageAsRead(message);
				var notification = message.GetNotification<SquadInviteReceived>();
				if (notification == null)
					return;
				var mailMessage = new InviteMailMessage(notification);
				MailReceived(mailMessage);
			}
		}

		public void MailReceived(InviteMailMessage message)
		{
			// The message is marked read before any filter, so rejected, deferred and duplicate
			// invites are consumed as well.
			MailMessenger.MarkMessageAsRead(message);

			string clientVersion = message.ClientVersion;
			string platform = message.Store;
			if (!CheckClientCompatibility(clientVersion, platform))
			{
				// The rejection carries this client's build version and store. The callback
				// removes the request from _requests once it finishes.
				var request = new RejectSquadInviteRequest(
					message.SquadId,
					new IncompatibleVersionInviteRejectionReason
					{
						BuildVersion = NetworkManager.instance.gameVersion,
						Store = NetworkManager.instance.platform
					},
					sender => _requests.Remove(sender));
				_requests.Add(request);
				request.Start();
				return;
			}

			if (MenuContext.CoreGameUI.IsPresent == false || MenuContext.CoreGameUI.UIRoot == null || MenuContext.CoreGameUI.UIRoot.ScreensManager == null || MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen == null)
			{
				// Wait for UI to appear on the screen before showing invite
				_pendingInviteMailMessage = message;
				return;
			}

			// We shouldn't show more than 1 invite to squad for 1 squad 
			if (_shownInvites.Contains(message.InviteId))
				return;

			// The invite is dropped when the player's active squad is in a game, has started
			// matching, or is the squad that sent the invite.
			if (PlayerContext.SquadManager.HasActiveSquad)
			{
				if (PlayerContext.SquadManager.Squad.Squad.InGame != null || PlayerContext.SquadManager.Squad.Squad.MillisSinceMatchingStart.HasValue || PlayerContext.SquadManager.Squad.SquadID == message.SquadId)
					return;
			}

			if (MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen is MatchmakingScreen)
			{
				return;
			}

			// The id is recorded only after the filters pass. An invite dropped earlier, for
			// example during a battle, can still be shown on a later delivery.
			_shownInvites.Add(message.InviteId);

			// With an empty squad id the invite is recorded as shown, but no popup follows.
			if (string.IsNullOrEmpty(message.SquadId) == false)
			{
				var responsibleId = message.ResponsibleId;
				var squadId = message.SquadId;
				var serverAddress = message.MasterServerAddress;
				var port = (int)message.MasterServerPort;
				var to = message.ActualTo;

				var invite = new UnifiedInviteToSquad(responsibleId, squadId, serverAddress, port, to);
				// ProccessInvitation is the task's callback.
				var task = new GetInviterInfoTask(invite, ProccessInvitation);
				task.Execute();
			}
		}

		private void ProccessInvitation(UnifiedInviteToSquad invitation)
		{
			if (MenuContext.CoreGameUI.IsPresent == false || MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen == null) 
			{
				// Wait for UI to appear on the screen before showing invite
				_pendingInvitation = invitation;
				return;
			}

			// GetSecondsLeft truncates toward zero. An invitation expiring 0.8 s from now gives 0
			// and is dropped.
			int secondsLeft = GetSecondsLeft(invitation.ActualTo);
			if (string.IsNullOrEmpty(invitation.SquadId) == false && secondsLeft >= 1)
			{
				// A newer invitation replaces the running one: the old countdown is stopped and
				// its popup closed before the new timer starts.
				if (_invitation != null)
				{
					ApplicationContext.CoroutineRunner.Stop(_invitation);
					// in case if we have opened popup yet
					if (_popup != null)
					{
						_popup.Close();
					}
				}

				_currentInvitation = invitation;
				_invitation = ApplicationContext.CoroutineRunner.Start(showInvitationWithTimer(_currentInvitation.ActualTo, invitation.Inviter));
			}
		}

		public override void Begin()
		{
			base.Begin();

			_requests = new List<RejectSquadInviteRequest>();
		}

		public override void End()
		{
			// Stops rejection requests that are still pending so that none completes after End.
			_requests.ForEach(request => request.Stop());
			_requests.Clear();
			_requests = null;
			base.End();
		}

		/// <summary>
		/// Stopping the countdown keeps the popup from auto-closing during the join. Locking the
		/// close buttons prevents cancelling halfway. The reconnect uses the inviter's master
		/// server and calls JoinSquad on success, or JoinToProperGameClusterFailed on failure.
		/// </summary>
		private void AcceptInvitation()
		{
			if (_invitation != null)
			{
				ApplicationContext.CoroutineRunner.Stop(_invitation);
				_invitation = null;
			}

			_popup.LockCloseButtons(true);

			ApplicationContext.MasterServerManager.SetCurrentServer(_currentInvitation.ServerAddress, _currentInvitation.ServerPort);
			ApplicationContext.HangarClient.ReconnectToCurrent(JoinSquad, JoinToProperGameClusterFailed, false);
		}
		
		private void JoinSquad()
		{
			var invitation = _currentInvitation;
			// Cleared when Join is called and restored if joining fails, so the open popup can retry.
			_currentInvitation = null;
			PlayerContext.SquadManager.Join(invitation.SquadId, OnJoinedSquad, (status, code, message) =>
			{
				_currentInvitation = invitation;
				OnFailedJoiningSquad(status, code, message);
			});
		}

		private void OnJoinedSquad()
		{
			HidePopup();
			if (MenuContext.CoreGameUI != null && MenuContext.CoreGameUI.IsPresent)
			{
				UIScreen.Show(ScreensManager.Screens.Squad);
			}
		}

		private void JoinToProperGameClusterFailed(PeerTaskFailReason failReason)
		{
			SquadNotificationPopup.Create(SquadNotificationPopup.SquadStateEvent.Unknown);
			HidePopup();
		}

		/// <summary>
		/// Status 500 closes the popup with a generic notice. When code is 0, a 403 keeps the popup
		/// open silently, and a 408 shows a loading error while keeping it open. The restored
		/// _currentInvitation lets Accept retry in those two cases. Any other failure shows the
		/// specific squad error and closes the popup.
		/// </summary>
		private void OnFailedJoiningSquad(int status, ResponseError code, ErrorMessage message)
		{
			_popup.LockCloseButtons(false);
			if (status == 500)
			{
				SquadNotificationPopup.Create(SquadNotificationPopup.SquadStateEvent.Unknown);
				HidePopup();
				return;
			}

			if (code == 0)
			{
				if (status == 403)
				{
					return;
				}
				else if (status == 408)
				{
					ErrorPopup.Create(Localization.GetText("Loading error"));
					return;
				}
			}

			SquadNotificationPopup.CreateSquadError(status, code, message);
			HidePopup();
		}

		private void HidePopup()
		{
			_popup.LockCloseButtons(false);
			if (_invitation != null)
			{
				ApplicationContext.CoroutineRunner.Stop(_invitation);
				_invitation = null;
			}

			if (_popup != null)
			{
				_popup.Close();
			}
		}

		private void HideInvitation()
		{
			// Cancel path. For ApiV2 invitations with a squad id, an explicit rejection is sent
			// before the popup closes.
			if (_currentInvitation != null && _currentInvitation.ApiV2 && PlayerContext.SquadManager != null && !string.IsNullOrEmpty(_currentInvitation.SquadId))
			{
				PlayerContext.SquadManager.RejectInvite(_currentInvitation.SquadId);
			}
			HidePopup();
			_currentInvitation = null;
		}

		private ConfirmationPopupWithPlayerInfo ShowInvitation(PlayerProfile invitee)
		{
			var popup = ConfirmationPopupWithPlayerInfo.Create(Localization.GetText(_squadPopupBody), Localization.GetText(_squadPopupTitle), invitee,
				AcceptInvitation, Localization.GetText(_squadPopupOkButton),
				HideInvitation, Localization.GetText(_squadPopupCancelButton),
				buttonDecisionColor:ButtonDecisionColor.Good);
			return popup as ConfirmationPopupWithPlayerInfo;
		}

		/// <summary>
		/// The do-while sets the timer text at least once before the loop can exit. With 2 s left
		/// it shows 2, then 1, then 0, and then closes the popup itself and clears the handle.
		/// </summary>
		private IEnumerator showInvitationWithTimer(DateTime actualTo, PlayerProfile invitee)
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
			_popup.Close();
			_invitation = null;
		}

		private int GetSecondsLeft(DateTime actualTo)
		{
			// The result is negative once the invitation has expired: 2.9 s left gives 2, and 0.5
			// s past expiry gives 0.
			return (int)(actualTo - ServerTimeUtils.LocalTimeFromServerTime()).TotalSeconds;
		}

		/// <summary>
		/// An invite is compatible only when the store matches and both versions parse and are
		/// equal. A null or malformed version throws, and the exception leaves the result false.
		/// System.Version treats "1.2" and "1.2.0" as different.
		/// </summary>
		private bool CheckClientCompatibility(string version, string platform)
		{
			bool isCompatible = false;

			try
			{
				isCompatible = platform == NetworkManager.instance.platform &&
				new Version(version) == new Version(NetworkManager.instance.gameVersion);
			}
			catch (Exception)
			{
			}

			return isCompatible;
		}

		private string ClassName
		{
			get
			{
				return GetType().Name;
			}
		}
	}
}
