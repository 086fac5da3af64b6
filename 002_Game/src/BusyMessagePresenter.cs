/*
 * Presenter for the busy-message popup. Init subscribes to the view's shown and OK events,
 * registers the view with the battle views navigator and hides it. On show it tells the view it
 * entered the foreground, and OK leaves the current match for the menu.
 */
using System;
using Game.Core;
using Game.Match;
using GameUI;

public class BusyMessagePresenter : IBattlePresenter
{
    private readonly BusyMessageView _busyMessage;

    public BusyMessagePresenter(BusyMessageView busyMessage)
    {
        _busyMessage = busyMessage;
    }

    public void Init()
    {
        _busyMessage.OnShowed += Showed;
        _busyMessage.OnOkClickedEvent += OkClicked;
        MatchContext.BattleViewsNavigator.Register(_busyMessage);

        _busyMessage.Hide();
    }

    public void Terminate()
    {
        // Only the OK handler is removed here; the OnShowed subscription stays.
        _busyMessage.OnOkClickedEvent -= OkClicked;
    }

    public void Showed(object sender, EventArgs e)
    {
        _busyMessage.DidEnterForeground();
    }
    
    private void OkClicked(object sender, EventArgs e)
    {
        // Does nothing when no match instance exists.
        if (Game.Match.Match.instance != null)
        {
            Game.Match.Match.instance.LeaveMatch("Menu", -1, LeaveMatchReason.leave_gameplayui);
        }
    }
}
