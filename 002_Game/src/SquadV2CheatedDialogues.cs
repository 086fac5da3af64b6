/*
 * Opens the squad dialogs and notifications in one go, using fixed data. ShowDialogues first puts
 * an invite mail into the inbox. It then opens the kick, reconnect and not-ready dialogs, passing
 * null where button handlers go. ShowNotifications opens simple popups from squad localization
 * keys.
 */
using BattleMechs.Client.Api.V1.Clans;
using Game.Mail;
using Game.Network;
using GameUI;
using Game.Localization;

public class SquadV2CheatedDialogues {
    private const string _youWereKicked = "squad/dialogs_playerkicked";
    private const string _youAreLeader = "squad/dialogs_newleader";
    private const string _kickDialogueTitle = "squad/dialogs_playerkick_title";
    private const string _kickDialogueBody = "squad/dialogs_playerkick_text";
    private const string _kickDialogueConfirmation = "squad/dialogs_playerkick_button2";
    private const string _notEverybodyIsReadyTitle = "squad/dialogs_squadnotready_title";
    private const string _notEverybodyIsReady = "squad/dialogs_squadnotready_text";
    private const string _toBattleAnyways = "squad/dialogs_squadnotready_button2";
    private const string _squadInBattle = "squad/dialogs_squadinbattle";
    private const string _reconnectConfirmation = "squad/rejoin_after_disconnect";
    private const string _reconnectConfirmationButton = "squad/rejoin_after_disconnect_button";

    /// <summary>
    /// Goes up by one on each ShowDialogues call and is added to the end of the invite id, so
    /// repeated calls give distinct ids: DebugMailMessage0, then DebugMailMessage1.
    /// </summary>
    private int _squadDialogIndex = 0;

    public void ShowDialogues() {
        // The invite's ActualTo is 100000 server-time units after now, and it names the local
        // player as ResponsibleId. It also carries the current game version and platform from
        // NetworkManager.
        MailMessenger.AddMessageToInbox(new InviteMailMessageV2("DEBUG", "127.0.0.1", 80, Player.id,
            ServerTimeUtils.GetDateTimeFromTimestamp(ServerTimeUtils.currentServerTime + 100000), "DebugMailMessage" + _squadDialogIndex++, NetworkManager.instance.gameVersion,
            NetworkManager.instance.platform));

        // The profile is built from the local player's id, name and level, so the kick dialog
        // shows the viewer's own details.
        ConfirmationPopupWithPlayerInfo.Create(Localization.GetText(_kickDialogueBody), Localization.GetText(_kickDialogueTitle),
            new PlayerProfile() { Player = new BattleMechs.Client.Api.V1.Players.Player() { Id = Player.id, Name = Player.name, Level = Player.level } }, null, Localization.GetText(_kickDialogueConfirmation),
            null,
            Localization.GetText("Cancel"), ButtonDecisionColor.Neutral);

        // Reconnect prompt of type DialogWithUnclickableBg, with the hide button on. It has two
        // buttons, Cancel and the rejoin button, and both have a null OnClick.
        UniversalPopup.Create(new UniversalPopupParameters() {
            CaptionText = string.Empty,
            MainText = Localization.GetText(_reconnectConfirmation),
            HideButton = true,
            DialogType = UniversalPopupParameters.PopupType.DialogWithUnclickableBg,
            Buttons = new[]{ new ButtonForPopupParameters() {
                    Text = Localization.GetText("Cancel"),
                    PropagateBehaviorOnHideClick = true,
                    OnClick = null
                },
                new ButtonForPopupParameters() {
                    Text = Localization.GetText(_reconnectConfirmationButton),
                    Decision = ButtonDecisionColor.Good,
                    OnClick = null
                }
            }
        });

        UniversalPopup.CreateConfirmation(Localization.GetText(_notEverybodyIsReadyTitle), Localization.GetText(_notEverybodyIsReady), null, null,
            Localization
                .GetText(_toBattleAnyways), Localization.GetText("Cancel"));
    }

    /// <summary>
    /// Opens eleven simple popups in one call, and the new-leader text appears twice.
    /// </summary>
    public void ShowNotifications() {
        UniversalPopup.CreateSimple(Localization.GetText(_youWereKicked));
        UniversalPopup.CreateSimple(Localization.GetText(_youAreLeader));
        UniversalPopup.CreateSimple(Localization.GetText("squad/dialogs_invitecanceled"));
        UniversalPopup.CreateSimple(Localization.GetText("squad/dialogs_invitetimeout"));
        UniversalPopup.CreateSimple(Localization.GetText("squad/dialogs_squaddead"));
        UniversalPopup.CreateSimple(Localization.GetText("squad/dialogs_notenough_member"));
        UniversalPopup.CreateSimple(Localization.GetText("squad/unknown"));
        UniversalPopup.CreateSimple(Localization.GetText("squad/dialogs_unavailable"));
        UniversalPopup.CreateSimple(Localization.GetText(_youAreLeader));
        UniversalPopup.CreateSimple(Localization.GetText("squad/player_is_not_squad_member"));
        UniversalPopup.CreateSimple(Localization.GetText(_squadInBattle));
    }
}
