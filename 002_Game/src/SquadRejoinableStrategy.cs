/*
 * Squad version of IRejoinableStrategy: supplies the localization keys for the reconnect prompt,
 * forbids a rejoin while a squad is still active, measures the time since the last saved squad
 * change, and runs or cancels the after-reboot rejoin through SquadManager. Rejoin shows a squad
 * notification popup for each result other than Success before passing the result to the caller.
 */
using System;
using Game.Core;
using GameUI;
using Scripts.Utils;
using UnityEngine;


public class SquadRejoinableStrategy : IRejoinableStrategy
{
    /// <summary>
    /// Same localization keys as the reconnect popup in SquadReconnectService.
    /// </summary>
    private const string ReconnectConfirmationKey = "squad/rejoin_after_disconnect";
    private const string ReconnectConfirmationButtonKey = "squad/rejoin_after_disconnect_button";
    public string ReconnectConfirmation
    {
        get
        {
            return ReconnectConfirmationKey;
        }
    }

    public string ReconnectConfirmationButton
    {
        get
        {
            return ReconnectConfirmationButtonKey;
        }
    }

    public bool ReconnectForbidden
    {
        get
        {
            // will not rejoin, if player had active squad before reboot
            // in this case squad will get info that player disconnected from network
            // and player will get squad.DisconnectPlayerPopup;
            return SquadManager.HasActiveSquad;
        }
    }

    public long GetTimeDiff
    {
        get
        {
            // Requires the change time saved by SquadManager.SquadChanged; the result is in the
            // units of ServerTimeUtils.currentServerTime.
            return ServerTimeUtils.currentServerTime - Convert.ToInt64(PlayerPrefs.GetString(SquadManager._lastSquadTimeKey));
        }
    }

    public Holder Rejoin(Action<RejoinResult> onFinish)
    {
        return PlayerContext.SquadManager.RejoinAfterReboot((result) =>
        {
            // The popup for a failed attempt is created before the caller's callback runs.
            OnAttemptToRejoinFinished(result);
            onFinish.SafeInvoke(result);
        });
    }

    private void OnAttemptToRejoinFinished(RejoinResult result)
    {
        if (result == RejoinResult.Success)
            return;
        // Only Kicked and InBattle pick a specific event; any other result, such as Failed, shows
        // the popup with Unknown.
        SquadNotificationPopup.SquadStateEvent eventId = SquadNotificationPopup.SquadStateEvent.Unknown;
        switch (result)
        {
            case RejoinResult.Kicked:
                Debug.LogFormat("[{0}] Tryed to rejoin after disconnect, but was kicked.", GetType().ToString());
                eventId = SquadNotificationPopup.SquadStateEvent.YouWereKicked;
                break;
            case RejoinResult.InBattle:
                Debug.LogFormat("[{0}] Tryed to rejoin after disconnect, but squad still in battle.", GetType().ToString());
                eventId = SquadNotificationPopup.SquadStateEvent.SquadInBattle;
                break;
        }
        SquadNotificationPopup.Create(eventId);
    }

    public void RejoinCancel(Action<RejoinResult> onFinish)
    {
        if (PlayerContext.SquadManager != null)
        {
            // Sends a leave for the squad saved before the restart and deletes its saved data.
            PlayerContext.SquadManager.LeaveRemoteLastSquad();
        }
        else
        {
            Debug.LogErrorFormat("[{0}] Trying to cancel rejoin while player context is null!", GetType());
        }
        // Cancel is reported even when there is no squad manager.
        onFinish.SafeInvoke(RejoinResult.Cancel);
    }

    public void DeleteSavedData()
    {
        // Same cleanup as RejoinCancel, without reporting a result.
        if (PlayerContext.SquadManager != null)
        {
            PlayerContext.SquadManager.LeaveRemoteLastSquad();
        }
    }
}
