/*
 * Builds squad status popups from a SquadStateEvent. Create looks up the event's localization key,
 * optionally formats the text with extra values, and adds an OK button only when a click action is
 * given. CreateSquadError maps a server error code to an event. For PlayerAlreadyInSquad it opens
 * an error popup instead.
 */
using System.Collections.Generic;
using System;
using Game.Localization;
using BattleMechs.Client.Message;

public class SquadNotificationPopup : GameUI.UniversalPopup
{
    public enum SquadStateEvent
    {
        Unknown = 0,
        Squaddead = 1,            //0001
        Unavailable = 2,        //0010
        NotenoughMember = 3,      //0011
        SquadInBattle = 4,        //0100
        NoInvite = 5,             //0101
        YouWereKicked = 6,        //0110
        YouAreLeader = 7,         //0111
        InviteCanceled = 8,
        InviteTimeout = 9,
        NotMember = 10,
    }

    /// <summary>
    /// Every SquadStateEvent member has an entry, so Create's lookup succeeds for any named value.
    /// NoInvite and InviteCanceled share one key.
    /// </summary>
    private static Dictionary<SquadStateEvent, string> localization = new Dictionary<SquadStateEvent, string>()
    {
        { SquadStateEvent.Unknown, "squad/unknown" },
        { SquadStateEvent.Squaddead, "squad/dialogs_squaddead" },
        { SquadStateEvent.Unavailable, "squad/dialogs_unavailable" },
        { SquadStateEvent.NotenoughMember, "squad/dialogs_notenough_member" },
        { SquadStateEvent.SquadInBattle, "squad/dialogs_squadinbattle" },
        { SquadStateEvent.NoInvite, "squad/dialogs_invitecanceled" },
        { SquadStateEvent.YouWereKicked, "squad/dialogs_playerkicked" },
        { SquadStateEvent.YouAreLeader, "squad/dialogs_newleader" },
        { SquadStateEvent.InviteCanceled, "squad/dialogs_invitecanceled" },
        { SquadStateEvent.InviteTimeout, "squad/dialogs_invitetimeout" },
        { SquadStateEvent.NotMember, "squad/player_is_not_squad_member" },
    };

    private const string _popupPrefab = "UI/Popups/SquadNotificationPopup";

    public static GameUI.UniversalPopup Create(SquadStateEvent stateEvent, Action onClick = null, List<string> additionalData = null)
    {
        string text = Localization.GetText(localization[stateEvent], false);
        if (additionalData != null)
        {
            // Extra values fill the localized text's placeholders in order, so "{0}" receives the
            // first list item.
            text = string.Format(text, additionalData.ToArray());
        }
        GameUI.UniversalPopupParameters parameters = new GameUI.UniversalPopupParameters() { MainText = text, HideButton = true };

        // Without an action, Buttons stays null and only HideButton is set.
        if (onClick != null)
        {
            parameters.Buttons = new GameUI.ButtonForPopupParameters[]
            {
                new GameUI.ButtonForPopupParameters() 
                {
                    Text = Localization.GetText(OkTag, true),
                    OnClick = onClick
                }
            };
        }

        return GameUI.UniversalPopup.Create(parameters, _popupPrefab);
    }

    public static GameUI.UniversalPopup CreateSquadError(int status, ResponseError code, ErrorMessage message, Action onClick = null)
    {
        Action onClickAction = onClick;
        SquadStateEvent stateEvent = SquadStateEvent.Unknown;
        // Codes not listed here keep SquadStateEvent.Unknown.
        switch (code)
        {
            case ResponseError.PLAYER_HAS_NOT_INVITE_TO_SQUAD:
                stateEvent = SquadStateEvent.NoInvite;
                break;
            case ResponseError.SQUAD_IN_BATTLE:
                stateEvent = SquadStateEvent.SquadInBattle;
                break;
            // UNKNOWN and PLAYER_IS_NOT_SQUAD_LEADER both produce the Squaddead message.
            case ResponseError.UNKNOWN:
            case ResponseError.PLAYER_IS_NOT_SQUAD_LEADER:
                stateEvent = SquadStateEvent.Squaddead;
                break;
            case ResponseError.SQUAD_HAS_NOT_ENOUGH_MEMBERS:
                stateEvent = SquadStateEvent.NotenoughMember;
                break;
            case ResponseError.PlayerAlreadyInSquad:
                // This case returns an ErrorPopup directly and skips the squad notification.
                return GameUI.ErrorPopup.Create(Localization.GetText("Account is used on another device", false), onClickAction, string.Empty);
        }

        return Create(stateEvent, onClickAction);
    }
}
