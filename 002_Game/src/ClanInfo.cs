/*
 * Wraps a clan record on the client and runs the player's join, cancel, accept and reject actions
 * against the REST clan and player resources. Either constructor copies the clan's fields, and the
 * second one works out the member count and owner from the participant list. Each action sends Id
 * and the caller's source string. On success it either refreshes clan state through ClanController
 * or posts a local clan mail. On failure it shows a ClanErrorPopup, in most actions picked from
 * the server's error code.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Message;
using Game.Mail;
using GameUI;
using System;
using NotificationType = BattleMechs.Client.Api.V1.NotificationType;

public class ClanInfo : Clan
{
    /// <summary>
    /// Copies a plain Clan field by field, keeping its stored participant count, owner and place as
    /// they are.
    /// </summary>
    public ClanInfo(Clan baseClanInstance)
    {
        Abbreviation = baseClanInstance.Abbreviation;
        Id = baseClanInstance.Id;
        Name = baseClanInstance.Name;
        Score = baseClanInstance.Score;
        Slogan = baseClanInstance.Slogan;
        ParticipantsCount = baseClanInstance.ParticipantsCount;
        Owner = baseClanInstance.Owner;
        Place = baseClanInstance.Place;
    }

    public ClanInfo(ClanWithParticipants clanWithParticipants)
    {
        Abbreviation = clanWithParticipants.Abbreviation;
        Id = clanWithParticipants.Id;
        Name = clanWithParticipants.Name;
        Score = clanWithParticipants.Score;
        Slogan = clanWithParticipants.Slogan;

        // The count comes from the loaded participant list rather than a stored field, so it
        // matches exactly the members returned.
        ParticipantsCount = clanWithParticipants.Participants.Count;
        // The owner is the Player of the first participant whose RoleId is clan.owner.
        Owner = clanWithParticipants.Participants.Find(x => x.RoleId == "clan.owner").Player;
        Place = clanWithParticipants.Place;
    }

    /// <summary>
    /// onSuccess runs before the invites-and-requests refresh, and the optional onError runs before
    /// the popup is created.
    /// </summary>
    public void SendJoinRequest(string source, Action onSuccess, Action onError = null)
    {
        RestApiClient.ClanResource.CreateJoinToClanRequest(Id, source, () =>
        {
            if (onSuccess != null) onSuccess();
            ClanController.Instance.UpdateMyInvitesAndRequestsUnified();
        },
       (status, code, message) =>
       {
           if (onError != null) onError();

           // Codes not listed below keep error_unknown, and the request variants of each error are
           // used here, unlike the invite variants in AcceptInviteToClan.
           ClanErrorPopup.ClansErrors type = ClanErrorPopup.ClansErrors.error_unknown;

           switch (code)
           {
               case ResponseError.Not_enough_requirements_for_join:
                   type = ClanErrorPopup.ClansErrors.error_lvl_too_low_request;
                   break;
               case ResponseError.Player_is_already_clan_member:
                   type = ClanErrorPopup.ClansErrors.error_already_clan_member_request;
                   break;
               case ResponseError.No_free_space_in_clan:
                   type = ClanErrorPopup.ClansErrors.error_clan_full_request;
                   break;
               case ResponseError.Player_already_has_send_clan_request:
                   type = ClanErrorPopup.ClansErrors.error_request_limit_exceeded;
                   break;
               case ResponseError.Clan_was_disbanded:
                   type = ClanErrorPopup.ClansErrors.note_disbanded;
                   break;
           }

           // The code's name goes to the popup along with the chosen type.
           ClanErrorPopup.Create(type, code.ToString());
       });
    }

    public void CancelJoinRequest(string source)
    {
        RestApiClient.ClanResource.CancelJoinToClanRequest(Id, source,
           () =>
           {
               MailMessenger.AddMessageToInbox(new LocalClanMailMessage(NotificationType.ToClanSendRequestCanceled));
           },
            (status, code, message) =>
            {
                // Any failure other than a disbanded clan shows the generic cannot-revoke popup.
                var type = ClanErrorPopup.ClansErrors.error_cant_revoke_request;
                // For a disbanded clan, the same canceled-request mail as on success is posted
                // before the disbanded note is shown.
                if (code == ResponseError.Clan_was_disbanded)
                {
                    type = ClanErrorPopup.ClansErrors.note_disbanded;
                    MailMessenger.AddMessageToInbox(new LocalClanMailMessage(NotificationType.ToClanSendRequestCanceled));
                }
                ClanErrorPopup.Create(type, code.ToString());
            });
    }

    public void AcceptInviteToClan(string source)
    {
        RestApiClient.PlayerResource.AcceptInviteToClan(Id, source,
            (AcceptInviteToClanResponse success) =>
            {
                // On success the player's own clan details are reloaded, then a
                // ClanInvitationAccepted mail is posted.
                ClanController.Instance.UpdateMyClanDetails();
                MailMessenger.AddMessageToInbox(new LocalClanMailMessage(NotificationType.ClanInvitationAccepted));
            },

            (status, code, message) =>
            {
                // Unlisted codes fall back to error_cant_accept_invite; the request-limit and
                // disbanded codes map to the same popups as in SendJoinRequest.
                ClanErrorPopup.ClansErrors type = ClanErrorPopup.ClansErrors.error_cant_accept_invite;

                switch (code)
                {
                    case ResponseError.Not_enough_requirements_for_join:
                        type = ClanErrorPopup.ClansErrors.error_lvl_too_low_invite;
                        break;
                    case ResponseError.Player_is_already_clan_member:
                        type = ClanErrorPopup.ClansErrors.error_already_clan_member_invite;
                        break;
                    case ResponseError.No_free_space_in_clan:
                        type = ClanErrorPopup.ClansErrors.error_clan_full_accept_invite;
                        break;
                    case ResponseError.Player_already_has_send_clan_request:
                        type = ClanErrorPopup.ClansErrors.error_request_limit_exceeded;
                        break;
                    case ResponseError.Clan_was_disbanded:
                        type = ClanErrorPopup.ClansErrors.note_disbanded;
                        break;
                }

                ClanErrorPopup.Create(type, code.ToString());
            });
    }

    public void RejectInviteToClan(string source, Action onSuccess, ErrorCallback onError)
    {
        RestApiClient.PlayerResource.RejectInviteToClan(Id, source,
           () =>
           {
               if (onSuccess != null) onSuccess();
               // Rejecting posts the ToClanSendRequestCanceled notification, the same type that
               // CancelJoinRequest uses.
               MailMessenger.AddMessageToInbox(new LocalClanMailMessage(NotificationType.ToClanSendRequestCanceled));
           },
            (status, code, message) =>
            {
                // The caller's onError gets the full status, code and message, and the fixed
                // cannot-reject popup is shown whether or not a callback was given.
                if (onError != null)
                {
                    onError(status, code, message);
                }
                ClanErrorPopup.Create(ClanErrorPopup.ClansErrors.error_cant_reject_invite, code.ToString());
            });
    }
}
