/*
 * Shows squad invitations that arrive as mail. An invite received before the UI has a current
 * screen is held in _pendingMessage and replayed on the next ScreenChangedMessage. An invite for
 * the player's own squad, or one that arrives on the matchmaking screen, is marked read and
 * dropped. Invites that meet none of the accept conditions are sent to NetworkManager for
 * verification. Accepted ones with time left open a popup with a countdown coroutine, one at a
 * time. Accepting copies the stored squad id and server index into Player and opens or reloads a
 * screen.
 */
using Game.Core;
using Game.Mail;
using Game.Network;
using UnityEngine;
using Game.Localization;

namespace GameUI 
{
	public class FriendsInvitationController : Controller, IMailSubscriber<ScreenChangedMessage>, IMailSubscriber<InviteMailMessage>
	{
		[WRInject]
		public ChatManager chatManager;

		[WRInject]
		public CoroutineRunner coroutineRunner;

		/// <summary>
		/// Handle of the running countdown; null when no invitation is counting down.
		/// </summary>
		private Coroutine _invitation;
		private InviteMailMessage _pendingMessage;
		string _squadId;
		int _squadServerIndex;
		private UniversalPopup _popup;

		public override void Begin()
		{
			SubscribeToEvents();
		}

		public override void End()
		{
			UnsibscribeFromEvents();
		}
		
		public void MailReceived(ScreenChangedMessage message)
		{
			// Replays the held invite now that a screen exists, then clears it.
			if (_pendingMessage != null)
			{
				MailReceived(_pendingMessage);
				_pendingMessage = null;
			}
		}

		/// <summary>
		/// Receive invite message
		/// </summary>
		public void MailReceived(InviteMailMessage message)
		{
			if (!CoreGameUI.IsPresent || CoreGameUI.UIRoot.ScreensManager.currentScreen == null)
			{
				_pendingMessage = message;
				return;
			}
            
            var isOnMatchingScreen = string.Compare(ScreensManager.Screens.Matchmaking.ToString(), CoreGameUI.UIRoot.ScreensManager.currentScreen.name) == 0;
            
            if (message.SquadId == Player.squadId || isOnMatchingScreen)
            {
                MailMessenger.MarkMessageAsRead(message);
                return;
            }

            var isOnHangarBasedMatching = MatchMakingController.Instance != null && MatchMakingController.Instance.CurrentType == MatchMakingController.MatchMakingType.HangarBased;
            var isOnOnClanScreen = CoreGameUI.UIRoot.ScreensManager.currentScreen != null && string.Compare(ScreensManager.Screens.Clan.ToString(), CoreGameUI.UIRoot.ScreensManager.currentScreen.name) == 0;
			// Any one of these conditions lets the invite through directly. Otherwise it goes to
			// VerifyInviteMessage and no popup is shown here.
			if (message.IsVerified || Player.isSquadLeader || !string.IsNullOrEmpty(Player.squadId) || isOnOnClanScreen || isOnHangarBasedMatching)
			{
				MailMessenger.MarkMessageAsRead(message);

				if (!string.IsNullOrEmpty(message.SquadId))
				{
					// Needs at least one full second left; SecondsLeft is truncated to int when
					// the countdown starts.
					if (message.SecondsLeft >= 1d)
					{
						// A new invite replaces the running one: its countdown is stopped and its
						// popup closed before the new squad data is stored.
						if (_invitation != null)
						{
							coroutineRunner.Stop(_invitation);
							_popup.Close();
						}
                        
						_squadId = message.SquadId;
						_squadServerIndex = message.SquadServerIndex;
						_invitation = coroutineRunner.Start(showInvitationWithTimer((int)message.SecondsLeft, message.InviteeName));
					}
				}
			}
			else
			{
				NetworkManager.instance.VerifyInviteMessage(message);
			}
		}
		
		private void SubscribeToEvents()
		{
			MailMessenger.Subscribe<InviteMailMessage>(this);
			MailMessenger.Subscribe<ScreenChangedMessage>(this);
		}
		
		private void UnsibscribeFromEvents()
		{
			MailMessenger.Unsubscribe<InviteMailMessage>(this);
			MailMessenger.Unsubscribe<ScreenChangedMessage>(this);
		}

        private void joinSquad()
		{

			if (_invitation != null)
			{
				coroutineRunner.Stop(_invitation);
				_invitation = null;
			}
            
		    // Read before Player.squadId is overwritten. A player who already had a squad gets the
		    // current screen reloaded; otherwise the squad screen opens.
		    var hadSquad = !string.IsNullOrEmpty(Player.squadId);
			Player.squadId = _squadId;
			Player.squadServerIndex = _squadServerIndex;

            if (hadSquad)
            {
                CoreGameUI.UIRoot.ScreensManager.ReloadCurrentScreen();
            }
            else
            {
                UIScreen.Show(ScreensManager.Screens.Squad);
            }
		}
		
		private void hideInvitation()
		{
			if (_invitation != null)
			{
				coroutineRunner.Stop(_invitation);
				_invitation = null;
			}
		}

		UniversalPopup showInvitation(int secondsLeft, string inviteeName)
		{
		    return SquadPopup.Create(Localization.GetFormattedText("User [{0}] invite you in squad", inviteeName), 
                string.Format("{0} ({1})", Localization.GetText("Invitation"), secondsLeft),
				joinSquad, hideInvitation);
		}		
        /// <summary>
        /// Decrements before each one-second wait. Starting from 3, the captions read 3, 2, 1, 0,
        /// then the popup closes and the handle is cleared.
        /// </summary>
        private System.Collections.IEnumerator showInvitationWithTimer(int secondsLeft, string inviteeName)
		{
			_popup = showInvitation(secondsLeft, inviteeName);
			while (secondsLeft > 0)
			{
				secondsLeft--;
				yield return new WaitForSeconds(1);
				_popup.CaptionText = string.Format("{0} ({1})", Localization.GetText("Invitation"), secondsLeft);
				
			}
			_popup.Close();
			_invitation = null;
		}
	}
}
