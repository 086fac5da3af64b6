/*
 * Receives squad invites by mail, either as direct invite messages or as notifications converted
 * into them, and turns each into a confirmation popup or a background rejection. Invites from
 * incompatible client builds are rejected automatically. Other invites pass the visibility filter,
 * have the inviter's info fetched, and are shown only if the UI has a current screen; otherwise
 * they are parked until the next screen change. Accepting points the master server at the invite's
 * address, reconnects, then joins the squad, while declining rejects ApiV2 invites on the server.
 * Begin has to run before invites are handled, since it creates the list of in-flight rejections
 * that End stops.
 */
using System;
using System.Collections.Generic;

using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Core;
using Game.Localization;
using Game.Mail;
using Game.Network;
using Game.Requests.UI;
using Game.UI;
using Game.Requests;
using BattleMechs.Client.Api.V1.Clans;
using Sirenix.OdinInspector;
using Serialization.Json;
using Solvovel.App.Utils.Backoffice.Serialization;
using BattleMechs.Client.Api.V1.Notifications;

namespace GameUI
{
    public class SquadInvitationController : BaseInvitationController,
        IMailSubscriber<SquadInviteMailMessage>, IMailSubscriber<SquadNotificationReceived>
    {
        private const string SquadPopupTitle = "squad/dialogs_squadinvte_title";
        private const string SquadPopupBody = "squad/dialogs_squadinvte_text";
        private const string SquadPopupOkButton = "squad/dialogs_squadinvte_button2";
        private const string SquadPopupCancelButton = "squad/dialogs_squadinvte_button1";
        
        /// <summary>
        /// Invitation that arrived while no UI screen was present; it is replayed and cleared on
        /// the next screen change.
        /// </summary>
        private UnifiedInviteToSquad _pendingInvitation;
        /// <summary>
        /// Invitation behind the open popup, read by AcceptInvitation and JoinSquad. It is set to
        /// null on decline and while a join is in flight.
        /// </summary>
        private UnifiedInviteToSquad _currentInvitation;
        /// <summary>
        /// Outstanding background rejections. Each removes itself on success, and End stops
        /// whatever is left. The list is null outside Begin/End.
        /// </summary>
        private List<RejectSquadInviteRequest> _requests;
        
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            MailMessenger.Subscribe<SquadInviteMailMessage>(this);
            MailMessenger.Subscribe<SquadNotificationReceived>(this);
        }

        protected override void UnsibscribeFromEvents()
        {
            base.UnsibscribeFromEvents();

            MailMessenger.Unsubscribe<SquadInviteMailMessage>(this);
            MailMessenger.Unsubscribe<SquadNotificationReceived>(this);
        }

        /// <summary>
        /// On a screen change, replays the parked invitation first and then a parked invite mail
        /// message held by the base class, clearing each after its replay.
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
                MailReceived(_pendingInviteMailMessage as SquadInviteMailMessage);
                _pendingInviteMailMessage = null;
            }
        }

        /// <summary>
        /// Only SquadInviteReceivedMailMessage notifications are handled. They are marked read,
        /// unpacked and sent down the same path as a direct invite mail, so both sources share the
        /// compatibility and visibility checks. A notification without a payload is dropped after
        /// being marked read.
        /// </summary>
        public void MailReceived(SquadNotificationReceived message)
        {
            if (message.NotificationType == NotificationTypes.SquadInviteReceivedMailMessage)
            {
                MailMessenger.MarkMessageAsRead(message);

                BattleMechs.Client.Api.V1.Notifications.SquadInviteReceived notification = message.GetNotification<BattleMechs.Client.Api.V1.Notifications.SquadInviteReceived>();
                if (notification == null) return;
                
                SquadInviteMailMessage mailMessage = new SquadInviteMailMessage(notification);
                MailReceived(mailMessage);
            }
            
        }

        /// <summary>
        /// Marks the message read before any check, so invites that end up rejected or filtered are
        /// still consumed.
        /// </summary>
        public void MailReceived(SquadInviteMailMessage message)
        {
            MailMessenger.MarkMessageAsRead(message);
            
            var clientVersion = message.ClientVersion;
            var store = message.Store;
            // The rejection carries this client's build version and platform as the reason. Its
            // success callback removes it from _requests, and no failure callback is given.
            if (!CheckClientCompatibility(clientVersion, store))
            {
                var request = new RejectSquadInviteRequest(
                    message.SquadId, 
                    new IncompatibleVersionInviteRejectionReason { BuildVersion = NetworkManager.instance.gameVersion, Store = NetworkManager.instance.platform }, 
                    sender => { _requests.Remove(sender); },
                    null,
                    -1);
                
                _requests.Add(request);
                request.Start();
                
                return;
            }

            if (!InviteCanBeShown(message))
            {
                return;
            }
            
            // Records the invite id as shown before the inviter lookup starts.
            _shownInvites.Add(message.InviteId);

            // An empty squad id ends here without a popup, even though the id was already recorded
            // above.
            if (!String.IsNullOrEmpty(message.SquadId))
            {
                var invitation = new UnifiedInviteToSquad(
                    message.ResponsibleId, 
                    message.MasterServerAddress, 
                    message.MasterServerPort, 
                    message.ActualTo, 
                    message.SquadId);

                // The inviter lookup runs as a task with ProccessInvitation as its completion
                // callback, so the popup appears only after that lookup.
                var task = new GetInviterInfoTask<UnifiedInviteToSquad>(invitation, ProccessInvitation);
                task.Execute();
            }
        }
        
        /// <summary>
        /// Needs the core UI and a current screen; otherwise it parks the invitation for
        /// MailReceived(ScreenChangedMessage), replacing any invitation parked earlier.
        /// </summary>
        private void ProccessInvitation(UnifiedInviteToSquad invitation)
        {
            if (!MenuContext.CoreGameUI.IsPresent 
                || MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen == null)
            {
                _pendingInvitation = invitation;
                return;
            }
            
            // An invite whose ActualTo leaves under one second (for example 0 seconds) is dropped
            // without a popup.
            int secondsLeft = GetSecondsLeft(invitation.ActualTo);
            
            if (!String.IsNullOrEmpty(invitation.SquadId) && secondsLeft >= 1)
            {
                _currentInvitation = invitation;
                SetCurrentInvintation(invitation);
            }
        }

        /// <summary>
        /// On top of the base checks, this hides the invite when the message is not a squad invite,
        /// when the player's active squad is in a game, has started matching or is the inviting
        /// squad itself, and whenever a valid duel exists.
        /// </summary>
        protected override bool InviteCanBeShown(InviteMailMessage message)
        {
            if (!base.InviteCanBeShown(message)) return false;

            SquadInviteMailMessage squadInvite = message as SquadInviteMailMessage;
            if (squadInvite == null) return false;
            
            if (SquadManager.HasActiveSquad)
            {
                if (PlayerContext.SquadManager.Squad.Squad.InGame != null
                    || PlayerContext.SquadManager.Squad.Squad.MillisSinceMatchingStart != null
                    || PlayerContext.SquadManager.Squad.SquadID == squadInvite.SquadId)
                {
                    return false;
                }
            }

            if (DuelManager.HasValidDuel) return false;

            return true;
        }

        /// <summary>
        /// Creates the request list after the base Begin. MailReceived adds to this list, so Begin
        /// has to come before invite handling.
        /// </summary>
        public override void Begin()
        {
            base.Begin();
            _requests = new List<RejectSquadInviteRequest>();            
        }

        /// <summary>
        /// Stops every outstanding rejection and drops the list before the base teardown.
        /// </summary>
        public override void End()
        {
            _requests.ForEach(request => request.Stop());
            _requests.Clear();
            _requests = null;
            
            base.End();
        }

        /// <summary>
        /// Stops the invitation coroutine and locks the popup's close button so the popup stays up
        /// during the join. It then switches the master server to the invite's address and
        /// reconnects; JoinSquad runs on success and JoinToProperGameClusterFailed on failure.
        /// </summary>
        private void AcceptInvitation()
        {
            StopInvitationCoroutine();

            SetLockPopupCloseButton(true);
            
            ApplicationContext.MasterServerManager.SetCurrentServer(_currentInvitation.ServerAddress, _currentInvitation.ServerPort);
            ApplicationContext.HangarClient.ReconnectToCurrent(JoinSquad, JoinToProperGameClusterFailed, false);
        }

        private void JoinSquad()
        {
            var invitation = _currentInvitation;
            // Cleared when the join is issued and restored if joining fails, so the open popup can retry.
            _currentInvitation = null;
            PlayerContext.SquadManager.Join(invitation.SquadId, OnJoinedSquad, (status, code, message) =>
            {
                _currentInvitation = invitation;
                OnFailedJoiningSquad(status, code, message);
            });
        }

        /// <summary>
        /// Hides the popup, then opens the squad screen only when the core UI is present.
        /// </summary>
        private void OnJoinedSquad()
        {
            HidePopup();
            
            if (MenuContext.CoreGameUI == null || !MenuContext.CoreGameUI.IsPresent) return;
            UIScreen.Show(ScreensManager.Screens.Squad);
        }

        /// <summary>
        /// Any reconnect failure shows the generic unknown squad-state popup and closes the
        /// invitation.
        /// </summary>
        private void JoinToProperGameClusterFailed(PeerTaskFailReason failReason)
        {
            SquadNotificationPopup.Create(SquadNotificationPopup.SquadStateEvent.Unknown, null, null);
            HidePopup();
        }
        
        /// <summary>
        /// Unlocks the close button first so the popup can be dismissed. Status 500 closes the
        /// invitation with a generic popup. With ResponseError.UNKNOWN, status 403 keeps the popup
        /// open with no message, and 408 shows a loading error while keeping it open. Every other
        /// failure shows a squad-specific error and closes the invitation.
        /// </summary>
        private void OnFailedJoiningSquad(int status, ResponseError code, ErrorMessage message)
        {
            SetLockPopupCloseButton(false);
            if (status == 500)
            {
                SquadNotificationPopup.Create(SquadNotificationPopup.SquadStateEvent.Unknown, null, null);
                HidePopup();
                return;
            }
            if (code == ResponseError.UNKNOWN)
            {
                if (status == 403) return;

                if (status == 408)
                {
                    ErrorPopup.Create(Localization.GetText("Loading error"), null, string.Empty);
                    return;
                }
            }
            SquadNotificationPopup.CreateSquadError(status, code, message);
            HidePopup();
        }
        
        /// <summary>
        /// Declining sends a server-side rejection only for ApiV2 invites that have a squad id and
        /// an available squad manager. It then hides the popup and clears the current invitation.
        /// </summary>
        private void HideInvitation()
        {
            if (_currentInvitation != null && _currentInvitation.ApiV2)
            {
                if (PlayerContext.SquadManager != null && !String.IsNullOrEmpty(_currentInvitation.SquadId))
                {
                    PlayerContext.SquadManager.RejectInvite(_currentInvitation.SquadId);
                }
            }

            HidePopup();
           
            _currentInvitation = null;
        }
        
        /// <summary>
        /// Builds the squad popup around the inviter's profile, with the confirm button wired to
        /// AcceptInvitation and the cancel button to HideInvitation.
        /// </summary>
        protected override ConfirmationPopupWithPlayerInfo ShowInvitation(PlayerProfile invitee)
        {
            return ConfirmationPopupWithPlayerInfo.Create(Localization.GetText(SquadPopupBody),
                Localization.GetText(SquadPopupTitle),
                invitee,
                AcceptInvitation,
                Localization.GetText(SquadPopupOkButton, true),
                HideInvitation,
                Localization.GetText(SquadPopupCancelButton, true),
                ButtonDecisionColor.Good,
                false,
                true,
                ConfirmationPopupWithPlayerInfo.PopupType.Squad) as ConfirmationPopupWithPlayerInfo;
        }
        
        private string ClassName { get { return GetType().Name; } }
    }
}
