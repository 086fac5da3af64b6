/*
 * Maps duel error codes, rejoin results and kick reasons to localization tags, and shows each as a
 * simple UniversalPopup. Each factory starts from a fallback tag and overrides it only for a few
 * recognized values, so unlisted codes still produce a generic message. The fallback depends on
 * the factory: the general unavailable text, the invite-send error, or the join error.
 */
using System;
using BattleMechs.Client.Message;
using Game.Localization;

namespace GameUI
{
    public class DuelErrorPopup : UniversalPopup
    {
        #region Locatization
        const string DefaultErrotLocTag = "duel/dialogs_unavailable";
        /// <summary>
        /// Unlike the other constants, this is a plain sentence passed to Localization.GetText as
        /// the key.
        /// </summary>
        const string SessionInvalidLocTag = "Account is used on another device";
        const string InviteAlreadySentTag = "duel/invite_already_sent";
        const string YouWereKickedTag = "duel/dialogs_playerkicked";
        const string InBattleTag = "duel/dialogs_duelinbattle";
        const string DuelIsDeadTag = "duel/dialogs_dueldead";
        const string DuelIsOverTag = "duel/dialogs_duelover";
        const string InviteSendErrorTag = "duel/dialogs_invitesend_error";
        const string NotDuelTeamMemberTag = "duel/dialogs_changeleader_error";
        const string NotInvitedToDuelTag = "duel/dialogs_invitecanceled";
        const string DuelTeamIsFullTag = "duel/dialogs_invite_fullteam";
        const string InviteAcceptErrorTag = "duel/dialogs_join_error";
        #endregion

        /// <summary>
        /// General mapping, with onClick passed through to the popup. For example, DUEL_IS_OVER
        /// shows the duel-over text, while DUEL_TEAM_FULL falls back to the unavailable text.
        /// </summary>
        public static UniversalPopup Create(ResponseError error, Action onClick = null)
        {
            string tag = DefaultErrotLocTag;
            switch (error)
            {
                case ResponseError.SESSION_INVALID:
                    {
                        tag = SessionInvalidLocTag;
                        break;
                    }
                case ResponseError.DUEL_PLAYER_ALREADY_INVITED_TO_DUEL:
                    {
                        tag = InviteAlreadySentTag;
                        break;
                    }
                case ResponseError.DUEL_NOT_TEAMMATE:
                    {
                        tag = NotDuelTeamMemberTag;
                        break;
                    }
                case ResponseError.DUEL_IS_OVER:
                    {
                        tag = DuelIsOverTag;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return CreateSimple(Localization.GetText(tag), onClick);
        }

        /// <summary>
        /// Rejoin variant; it takes no click callback.
        /// </summary>
        public static UniversalPopup Create(RejoinResult result)
        {
            string tag = DefaultErrotLocTag;
            switch (result)
            {
                case RejoinResult.InBattle:
                    {
                        tag = InBattleTag;
                        break;
                    }
                case RejoinResult.Kicked:
                    {
                        tag = YouWereKickedTag;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return CreateSimple(Localization.GetText(tag));
        }

        /// <summary>
        /// A kick by the leader shows the kicked text, and a kick by another peer reuses the
        /// session-invalid text. Any other reason shows the dead-duel text.
        /// </summary>
        public static UniversalPopup CreateKicked(Game.Mail.DuelMailMessages.DuelKickedMessage message, Action onClick)
        {
            string tag;
            switch (message.Reason)
            {
                case Game.Mail.DuelMailMessages.KickReason.ByLeader:
                    {
                        tag = YouWereKickedTag;
                        break;
                    }
                case Game.Mail.DuelMailMessages.KickReason.ByOtherPeer:
                    {
                        tag = SessionInvalidLocTag;
                        break;
                    }
                default:
                    {
                        tag = DuelIsDeadTag;
                        break;
                    }
            }

            return CreateSimple(Localization.GetText(tag), onClick);
        }

        public static UniversalPopup CreateCommon()
        {
            return CreateSimple(Localization.GetText(DefaultErrotLocTag));
        }

        /// <summary>
        /// DUEL_TEAM_FULL gets its own message only here; Create would show the generic unavailable
        /// text for it.
        /// </summary>
        public static UniversalPopup CreateInviteSendError(ResponseError error)
        {
            string tag = InviteSendErrorTag;
            switch (error)
            {
                case ResponseError.DUEL_PLAYER_ALREADY_INVITED_TO_DUEL:
                {
                    tag = InviteAlreadySentTag;
                    break;
                }
                case ResponseError.DUEL_TEAM_FULL:
                {
                    tag = DuelTeamIsFullTag;
                    break;
                }
                default:
                    {
                        break;
                    }
            }

            return CreateSimple(Localization.GetText(tag));
        }

        /// <summary>
        /// Expired and missing invites share one message. DUEL_IS_OVER here uses the dead-duel tag,
        /// whereas Create uses the duel-over tag.
        /// </summary>
        public static UniversalPopup CreateInviteAcceptError(ResponseError error)
        {
            string tag = InviteAcceptErrorTag;
            switch (error)
            {
                case ResponseError.DUEL_INVITE_EXPIRED:
                case ResponseError.DUEL_INVITE_NOT_FOUND:
                    {
                        tag = NotInvitedToDuelTag;
                        break;
                    }
                case ResponseError.DUEL_IS_OVER:
                    {
                        tag = DuelIsDeadTag;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return CreateSimple(Localization.GetText(tag));
        }

        public static UniversalPopup CreateDuelIsOver(Action onClick = null)
        {
            // Shows the DuelIsDeadTag text, not DuelIsOverTag.
            return CreateSimple(Localization.GetText(DuelIsDeadTag), onClick);
        }
    }
}
