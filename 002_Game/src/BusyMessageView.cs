/*
 * Busy-message popup view that builds and initialises its own presenter in Awake and raises
 * OnOkClickedEvent when the OK button is clicked.
 */
using System;
using GameUI;
using UnityEngine;

public class BusyMessageView : BattleView
{
    public event EventHandler OnOkClickedEvent;

    private IBattlePresenter _presenter;

    private void Awake()
    {
        _presenter = new BusyMessagePresenter(this);
        _presenter.Init();
    }

    public void OnOkButtonClick()
    {
        if (OnOkClickedEvent != null)
        {
            OnOkClickedEvent(this, EventArgs.Empty);
        }
    }
}
