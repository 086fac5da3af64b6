/*
 * Turns squad invitations, which arrive as invite mail or as squad notifications, into a timed
 * accept/decline popup. An invitation from a client with a different store or version is rejected
 * automatically through a RejectSquadInviteRequest, held in _requests until it finishes; that list
 * exists only between Begin and End. If no screen is ready yet, the invitation is stored and
 * replayed on the next ScreenChangedMessage. Accepting reconnects the hangar client to the
 * invitation's server and then joins the squad, while a coroutine ticks the popup's countdown and
 * closes the popup when time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Notifications;
using BattleMechs.Client.Api.V1.Squads2;
using BattleMechs.Client.Core;
using BattleMechs.Client.Message;
using Game.Analytics;
using Game.AppEvents;
using Game.AppEvents.Events;
using Game.AppEvents.Instance;
using Game.Core;
using Game.Localization;
using Game.Mail;
using Game.Mail.V2;
using Game.Network;
using Game.Requests;
using UITools;
using UnityEngine;
using LogType = BattleMechs.Client.Core.LogType;
using Object = System.Object;

namespace GameUI
{
    public class InvitationControllerV2 : BaseInvitationController, IMailSubscriber<InviteMailMessageV2>, IMailSubscriber<SquadNotificationReceived>
    {
        private const string _squadPopupV2Title = "squad/dialogs_squadinvte_title";
        private const string _squadPopupV2Body = "squad/dialogs_squadinvte_text";
        private const string _squadPopupV2OkButton = "squad/dialogs_squadinvte_button2";
        private const string _squadPopupV2CancelButton = "squad/dialogs_squadinvte_button1";

        /// <summary>
        /// Countdown coroutine for the popup on screen, or null. It is stopped when a newer
        /// invitation replaces the popup, on accept, and when the popup is hidden.
        /// </summary>
        private Coroutine _invitation;

        /// <summary>
        /// IDs of invites that reached the show stage; a repeated delivery with the same InviteId
        /// is ignored so the popup does not open twice.
        /// </summary>
        private HashSet<string> _shownInvites = new HashSet<string>();
        
        /// <summary>
        /// Invitation that was already resolved but came back while no screen was present; replayed
        /// by the ScreenChangedMessage handler.
        /// </summary>
        private UnifiedInviteToSquad _pendingInvitation = null;
        
        /// <summary>
        /// Invitation the open popup refers to. AcceptInvitation and JoinSquad read it, and
        /// JoinSquad clears it while a join request is in flight.
        /// </summary>
        private UnifiedInviteToSquad _currentInvitation = null;
    
        private UniversalPopup _popup = null;
        
        /// <summary>
        /// Raw invite mail that arrived before the UI was ready. Only the latest is kept, so a
        /// second early invite replaces the first.
        /// </summary>
        private InviteMailMessageV2 _pendingInviteMailMessageV2;
        
        /// <summary>
        /// Reject requests still in flight; each one removes itself in its completion callback, and
        /// End stops any that remain.
        /// </summary>
        private List<RejectSquadInviteRequest> _requests;

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            
            MailMessenger.Subscribe<InviteMailMessageV2>(this);
            MailMessenger.Subscribe<SquadNotificationReceived>(this);
        }

        protected override void UnsibscribeFromEvents()
        {
            base.UnsibscribeFromEvents();
            
            MailMessenger.Unsubscribe<InviteMailMessageV2>(this);
            MailMessenger.Unsubscribe<SquadNotificationReceived>(this);
        }
        
        /// <summary>
        /// Replays deferred work in a fixed order: first an already resolved invitation, then a raw
        /// invite mail; each field is cleared after its replay.
        /// </summary>
        public override void MailReceived(ScreenChangedMessage message)
        {
            if (_pendingInvitation != null)
            {
                ProccessInvitation(_pendingInvitation);
                
                _pendingInvitation = null;
            }
            
            if (_pendingInviteMailMessageV2 != null)
            {
                MailReceived(_pendingInviteMailMessageV2);
                
                _pendingInviteMailMessageV2 = null;
            }
        }

        /// <summary>
        /// Only SquadInviteReceived notifications are handled; other types return before being
        /// marked read. Accepted ones are wrapped as InviteMailMessageV2 so both delivery paths
        /// share the same checks.
        /// </summary>
        public void MailReceived(SquadNotificationReceived message)
        {
            if (message.NotificationType != global::BattleMechs.Client.Api.V1.Notifications.NotificationType.SquadInviteReceived)
            {
                return;
            }

            // Marked read before the payload is checked, so a notification without a
            // SquadInviteReceived payload is still consumed.
            MailMessenger.MarkMessageAsRead(message);

            SquadInviteReceived msg = message.GetNotification<SquadInviteReceived>();

            if (msg == null)
            {
                return;
            }

            InviteMailMessageV2 res = new InviteMailMessageV2(msg);
        
            MailReceived(res);
        }

        /// <summary>
        /// Checks run in this order: feature flag, client compatibility (auto reject), UI readiness
        /// (defer), duplicate ID, the player's own squad state, and the matchmaking screen. Only an
        /// invite that passes all of them is recorded in _shownInvites, so an invite that was
        /// deferred or skipped can still be shown when it arrives again.
        /// </summary>
        public void MailReceived(InviteMailMessageV2 message)
        {
            // mark as read right away because it is one time popup that we don't need
            // to keep in mail box
            MailMessenger.MarkMessageAsRead(message);
            
            // With newMatchMaking off, the invite is dropped after being marked read.
            if (!Player.serverCustomParamsData.newMatchMaking)
            {
                return;
            }

            string messageClientVersion = message.ClientVersion;
            string messageStore = message.Store;

            // A store or version mismatch sends a rejection that carries this client's build
            // version and store, and no popup is shown.
            if (!CheckClientCompatibility(messageClientVersion, messageStore))
            {
                RejectSquadInviteRequest request = new RejectSquadInviteRequest(
                    message.SquadId,
                    new IncompatibleVersionInviteRejectionReason
                    {
                        BuildVersion = NetworkManager.instance.gameVersion,
                        Store = NetworkManager.instance.platform
                    },
                    (RejectSquadInviteRequest sender) => { _requests.Remove(sender); });
                
                _requests.Add(request);

                request.Start();

                return;
            }
        
            if (!CoreGameUI.IsPresent || CoreGameUI.UIRoot == null || CoreGameUI.UIRoot.ScreensManager == null ||
                CoreGameUI.UIRoot.ScreensManager.currentScreen == null)
            {
                _pendingInviteMailMessageV2 = message;
                return;
            }
            
            if (_shownInvites.Contains(message.InviteId))
            {
                return;
            }

            // Ignored when the player's squad is in a game, has started matching, or is the very
            // squad the invite is for.
            if (PlayerContext.SquadManagerV2.HasActiveSquad)
            {
                if (PlayerContext.SquadManagerV2.Squad.Squad.InGame != null ||
                    PlayerContext.SquadManagerV2.Squad.Squad.MillisSinceMatchingStart.HasValue ||
                    PlayerContext.SquadManagerV2.Squad.SquadID == message.SquadId)
                {
                    return;
                }
            }
            
            if (CoreGameUI.UIRoot.ScreensManager.currentScreen is MatchmakingScreen)
            {
                return;
            }
            
            _shownInvites.Add(message.InviteId);

            // An invite with an empty SquadId is still recorded as shown but never produces a
            // popup.
            if (!string.IsNullOrEmpty(message.SquadId))
            {
                UnifiedInviteToSquad inviterInfo = new UnifiedInviteToSquad(
                    message.ResponsibleId,
                    message.SquadId,
                    message.MasterServerAddress,
                    message.MasterServerPort,
                    message.ActualTo);

                // GetInviterInfoTask takes ProccessInvitation as its callback; the popup later
                // shows invitation.Inviter.
                new GetInviterInfoTask(inviterInfo, ProccessInvitation).Execute();
            }
        }
        
        /// <summary>
        /// Shows the popup only when a screen exists and at least one whole second remains. For
        /// example, ActualTo 0.8 s ahead gives secondsLeft 0, and the invite is dropped. A popup
        /// already open for another invitation is stopped and closed first, so only the newest one
        /// stays.
        /// </summary>
        private void ProccessInvitation(UnifiedInviteToSquad invitation)
        {
            if (!CoreGameUI.IsPresent || CoreGameUI.UIRoot.ScreensManager.currentScreen == null)
            {
                _pendingInvitation = invitation;
                return;
            }
            
            int secondsLeft = GetSecondsLeft(invitation.ActualTo);
            
            if (!string.IsNullOrEmpty(invitation.SquadId) && secondsLeft >= 1)
            {
                if (_invitation != null)
                {
                    ApplicationContext.CoroutineRunner.Stop( _invitation );

                    if (_popup != null)
                    {
                        _popup.Close();
                    }
                }

                _currentInvitation = invitation;
                _invitation = ApplicationContext.CoroutineRunner.Start(
                    showInvitationWithTimer(_currentInvitation.ActualTo, invitation.Inviter));
            }
        }

        /// <summary>
        /// The reject request list lives from Begin to End.
        /// </summary>
        public override void Begin()
        {
            base.Begin();
            
            _requests = new List<RejectSquadInviteRequest>();
        }

        /// <summary>
        /// Stops every pending reject request before dropping the list, so no completion callback
        /// touches it afterwards.
        /// </summary>
        public override void End()
        {
            _requests.ForEach(request => {
                request.Stop();
            });
            
            _requests.Clear();
            _requests = null;
            
            base.End();
        }

        /// <summary>
        /// The countdown stops first so the popup cannot close on expiry while the reconnect runs.
        /// The popup stays open until the join succeeds or fails. A successful reconnect to the
        /// invitation's server calls JoinSquad.
        /// </summary>
        private void AcceptInvitation()
        {
            if (_invitation != null)
            {
                ApplicationContext.CoroutineRunner.Stop( _invitation );
                _invitation = null;
            }
            
            ApplicationContext.HangarClient.ReconnectTo(
                _currentInvitation.ServerAddress, _currentInvitation.ServerPort, JoinSquad, JoinToProperGameClusterFailed);
        }

        /// <summary>
        /// A failed reconnect is not acted on here.
        /// </summary>
        private void JoinToProperGameClusterFailed(PeerTaskFailReason failREason)
        {
        }
        
        /// <summary>
        /// On success the popup is hidden. When the current screen is not SquadScreen_V2, the
        /// SquadV2 screen is also opened.
        /// </summary>
        private void JoinSquad()
        {
            var invitation = _currentInvitation;
            // Cleared when the request is sent and restored if joining fails, so the open popup
            // can retry.
            _currentInvitation = null;
            ErrorCallback onFailed = (status, code, message) => {
                _currentInvitation = invitation;
                OnFailedJoiningSquad(status, code, message);
            };
            // can't join squad when screen is changing it can crash
            if (CoreGameUI.UIRoot.ScreensManager.currentScreen != null &&
                CoreGameUI.UIRoot.ScreensManager.currentScreen is SquadScreen_V2)
            {
                PlayerContext.SquadManagerV2.Join(
                    invitation.SquadId, HidePopup, onFailed);
            }
            else
            {
                PlayerContext.SquadManagerV2.Join(
                    invitation.SquadId,  () => {
                        HidePopup();
                        UIScreen.Show(ScreensManager.Screens.SquadV2, string.Empty);
                    }, onFailed);
                
            }
        }

        /// <summary>
        /// Status 500 takes priority over every code. Otherwise the code picks a key under
        /// "squad/". For example, squad_invite_invalid with status 400 shows
        /// "squad/dialogs_invitecanceled" and hides the popup. The account-in-use case and
        /// error_unknown with status 403 or 408 return without hiding the invitation popup; 403
        /// shows nothing at all.
        /// </summary>
        private void OnFailedJoiningSquad(int status, BattleMechs.Client.Message.ResponseError code,
            BattleMechs.Client.Message.ErrorMessage message)
        {
            if (status == 500)
            {
                ErrorPopup.Create(Localization.GetText("squad/unknown", false), null, string.Empty);
                HidePopup();
                return;
            }
            
            // Default key is the lowercased enum name, so any code without its own case shows
            // "squad/" plus that name.
            string error = code.ToString().ToLower();
            switch (code)
            {
                case ResponseError.player_already_bound_to_another_session:
                    ErrorPopup.Create(Localization.GetText("Account is used on another device"), null, string.Empty);
                    return;
                case ResponseError.squad_not_exists:
                    error = "dialogs_squaddead";
                    break;
                case ResponseError.squad_invite_invalid:
                    error = "dialogs_invitecanceled";
                    break;
                case ResponseError.squad_invite_invalid_timespan:
                    error = "dialogs_invitetimeout";
                    break;
                case ResponseError.squad_has_not_enough_members:
                    error = "dialogs_notenough_member";
                    break;
                case ResponseError.squad_in_battle:
                    error = "dialogs_squadinbattle";
                    break;
                case ResponseError.error_unknown:
                    if (status == 403)
                    {
                        return;
                    }
                    
                    if (status == 408)
                    {
                        ErrorPopup.Create(Localization.GetText("Loading error", false), null, string.Empty);
                        return;
                    }
                    break;
            }
            
            ErrorPopup.Create(Localization.GetText("squad/" + error, false), null, string.Empty);
            HidePopup();
        }

        /// <summary>
        /// Stops the countdown and closes the popup but leaves _currentInvitation untouched; used
        /// after join success and failure.
        /// </summary>
        private void HidePopup()
        {
            if (_invitation != null)
            {
                ApplicationContext.CoroutineRunner.Stop( _invitation );
                _invitation = null;
            }

            if (_popup != null)
            {
                _popup.Close();
            }
        }

        /// <summary>
        /// Decline callback. The server rejection, and the explicit close, happen only for ApiV2
        /// invitations with a SquadId; _currentInvitation is cleared in every case.
        /// </summary>
        private void HideInvitation()
        {
            if (_invitation != null)
            {
                ApplicationContext.CoroutineRunner.Stop( _invitation );
                _invitation = null;
            }

            if (_currentInvitation != null && _currentInvitation.ApiV2 && PlayerContext.SquadManagerV2 != null &&
                !string.IsNullOrEmpty(_currentInvitation.SquadId))
            {
                _popup.Close();
                PlayerContext.SquadManagerV2.RejectInvite(_currentInvitation.SquadId);
            }

            _currentInvitation = null;
        }

        /// <summary>
        /// Accept calls AcceptInvitation and the cancel button calls HideInvitation.
        /// </summary>
        private UniversalPopup ShowInvitation(PlayerProfile invitee)
        {
            return ConfirmationPopupWithPlayerInfo.Create(
                Localization.GetText(_squadPopupV2Body, false),
                Localization.GetText(_squadPopupV2Title, false),
                invitee,
                AcceptInvitation,
                Localization.GetText(_squadPopupV2OkButton),
                HideInvitation,
                Localization.GetText(_squadPopupV2CancelButton),
                ButtonDecisionColor.Good,
                false,
                true);
        }

        /// <summary>
        /// The do-while refreshes the timer text every frame and runs at least once. With 0.9 s
        /// left, secondsLeft is 0, "0" is shown, and after that frame's yield the loop exits and
        /// the popup closes.
        /// </summary>
        private IEnumerator showInvitationWithTimer(System.DateTime actualTo, PlayerProfile invitee)
        {
            _popup = ShowInvitation(invitee);
            
            int secondsLeft;
            
            do
            {
                secondsLeft = GetSecondsLeft(actualTo);
                
                ((ConfirmationPopupWithPlayerInfo)_popup).SetTimer(UIUtils.GetStringForSeconds(secondsLeft, true));
                
                yield return new WaitForEndOfFrame();
            }
            while (secondsLeft > 0);
            
            _popup.Close();

            _invitation = null;
        }
        
        /// <summary>
        /// Remaining time against server-synced local time, truncated toward zero: 59.7 s gives 59
        /// and -0.5 s gives 0.
        /// </summary>
        private int GetSecondsLeft(System.DateTime actualTo)
        {
            System.TimeSpan timeDelta = actualTo - ServerTimeUtils.LocalTimeFromServerTime();

            return (int)timeDelta.TotalSeconds;
        }
        
        /// <summary>
        /// Both the store and the parsed System.Version must match. "1.2" and "1.2.0" parse to
        /// unequal versions because the first leaves Build unset. A null or malformed version
        /// throws and counts as incompatible, which leads to an automatic rejection.
        /// </summary>
        private bool CheckClientCompatibility(string version, string platform)
        {
            try
            {
                return platform == NetworkManager.instance.platform &&
                       new System.Version(version) == new System.Version(NetworkManager.instance.gameVersion);
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        
        private string ClassName { get { return GetType().Name; } }
    }
}
