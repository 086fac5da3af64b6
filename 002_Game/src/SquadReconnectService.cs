/*
 * Shows a reconnect popup when mail reports a lost hangar connection while a squad is active, and
 * resolves it by leaving the squad or by refreshing it. The mail subscription lasts from
 * Initialize to Dispose. Only one popup is kept, in _reconnectPopup, and _refreshSquad holds the
 * pending refresh request so it is released when the request completes or the service is disposed.
 * Leaving is done by posting a SquadLeaveMessage, which SquadManager handles by calling its Leave.
 */
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using Solvovel.App.Utils;
using Solvovel.App.Utils.Extensions;
using Game.Localization;
using Zenject;

public class SquadReconnectService : Game.Mail.IMailSubscriber<HangarClientConnectionLost>, IInitializable, System.IDisposable
{
    private UniversalPopup _reconnectPopup;
    private Holder _refreshSquad;

    private const string TryToReconnect = "squad/rejoin_after_disconnect";
    private const string TryToReconnectButton = "squad/rejoin_after_disconnect_button";

    public void Dispose()
    {
        Game.Mail.MailMessenger.Unsubscribe(this);
        // Releases any refresh still running, so its callbacks are not left pending.
        Holder.SafeRelease(ref _refreshSquad);
    }

    public void Initialize()
    {
        Game.Mail.MailMessenger.Subscribe(this);
    }

    public void MailReceived(HangarClientConnectionLost message)
    {
        // With no active squad a lost connection needs no popup.
        if (MenuContext.SquadService.HasActive)
            ShowConnectionLostPopup();
    }

    public void ShowConnectionLostPopup()
    {
        // Repeated connection-lost messages do not stack popups while one is open.
        if (_reconnectPopup != null)
            return;
        var popupParams = new UniversalPopupParameters()
        {
            CaptionText = string.Empty,
            MainText = Localization.GetText(TryToReconnect),
            HideButton = false,
            HideAfterAnyButtonClick = false,
            DialogType = UniversalPopupParameters.PopupType.DialogWithUnclickableBg,
            Buttons = new[]
            {
                new ButtonForPopupParameters() {Text = Localization.GetText("Cancel", true), PropagateBehaviorOnHideClick = true, OnClick = LeaveSquad, Sound = UISounds.Cancel},
                new ButtonForPopupParameters() {Text = Localization.GetText(TryToReconnectButton, true), Decision = ButtonDecisionColor.Good, OnClick = RefreshSquadInCaseOfDisconnect, Sound = UISounds.Click},
            }
        };
        _reconnectPopup = UniversalPopup.Create(popupParams);
    }

    private void LeaveSquad()
    {
        CloseReconnectionPopup();
        Game.Mail.MailMessenger.AddMessageToInbox(new Game.Mail.SquadLeaveMessage());
    }

    private void RefreshSquadInCaseOfDisconnect()
    {
        // If the squad vanished meanwhile, the popup closes and the player leaves; LeaveSquad's
        // own close then finds the field already null.
        if (!SquadManager.HasActiveSquad)
        {
            CloseReconnectionPopup();
            LeaveSquad();
            return;
        }
        _reconnectPopup.May(x => x.ButtonsContainer.TryShowOrHideLoading(1));
        // Releases any earlier request before starting a new one, so only one refresh is pending.
        Holder.SafeRelease(ref _refreshSquad);
        _refreshSquad = PlayerContext.SquadManager.Squad.Refresh(() =>
        {
            // On success and on error the request is released before the popup is closed or the
            // error is reported.
            Holder.SafeRelease(ref _refreshSquad);
            CloseReconnectionPopup();
        }, (status, code, message) =>
        {
            Holder.SafeRelease(ref _refreshSquad);
            TryToHandleError(status, code, message);
        });
    }

    private void CloseReconnectionPopup()
    {
        if (_reconnectPopup != null)
        {
            _reconnectPopup.Close();
            // Clearing the field lets a later connection loss open a new popup.
            _reconnectPopup = null;
        }
    }

    private void TryToHandleError(int status, ResponseError code, ErrorMessage message)
    {
        // The popup closes before the error signal is dispatched, so the error display does not
        // sit under it.
        CloseReconnectionPopup();
        MenuContext.ShowSquadErrorSignal.Dispatch(status, code, message);
    }
}
