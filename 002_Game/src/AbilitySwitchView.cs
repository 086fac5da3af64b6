/*
 * Switch-type variant of AbilityView. It handles states like the base, except that Processing
 * shows the reloading panel instead of the processing indicator, so the processing indicator is
 * off in every state. It also posts no ready sound when a countdown ends.
 */
using Game.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AbilitySwitchView : AbilityView
{
    protected override void SwitchState()
    {
        switch (_state)
        {
            case State.Inactive:
                // The icon changes only in Inactive and Active. The other states keep whichever
                // icon was set last.
                ChangeIconById.Change("Inactive", _icon.gameObject);
                _processingIndicator.SetActive(false);
                _reloadingPanel.SetActive(false);
                break;

            case State.Reloading:
                _processingIndicator.SetActive(false);
                _reloadingPanel.SetActive(true);
                break;

            case State.Active:
                ChangeIconById.Change("Active", _icon.gameObject);
                _processingIndicator.SetActive(false);
                _reloadingPanel.SetActive(false);
                break;

            case State.Processing:
                _processingIndicator.SetActive(false);
                _reloadingPanel.SetActive(true);
                break;

            case State.Broken:
                // Nothing in this method hides _broken again, so it stays on after the view leaves
                // Broken.
                _broken.SetActive(true);
                _processingIndicator.SetActive(false);
                _reloadingPanel.SetActive(false);
                break;
        }

        UpdateButton();
        UpdateIcon();

        _text.SetTextAndStopCountdown(string.Empty);
    }

    protected override void SendPlaySoundMessage()
    {
        //Do not send the message
    }
}
