/*
 * Connects a PauseMenuView to the match. It passes the view's two buttons to the changeRobot and
 * leaveGame callbacks and keeps the view's match-in-progress flag and robot count current. Match
 * events are subscribed only while the menu is open, from the view's onOpen to its onClosed, so
 * updates arrive only while it is visible. The public methods show or hide the menu button and the
 * view.
 */
using System;
using Game.Match;
using UnityEngine;
using UnityEngine.UI;
using Game.Localization;

public class GameplayPauseUI : MonoBehaviour
{
    const string _menuTag = "MENU";

    public Action changeRobot;
    public Action leaveGame;

    [SerializeField]
    PauseMenuView _pauseMenuView;
    [SerializeField]
    private Button _menuButton;
    [SerializeField]
    private Text _mainButtonText;

    public PauseMenuView pauseMenuView { get { return _pauseMenuView; } }

    /// <summary>
    /// View events are connected in Awake and disconnected in OnDestroy, so the handlers stay
    /// attached for the component's whole lifetime.
    /// </summary>
    void Awake()
    {
        _pauseMenuView.onOpen += OnMenuViewOpen;
        _pauseMenuView.onClosed += OnMenuViewClosed;
        _pauseMenuView.onClick += OnMenuViewButtonClick;
    }

    void Start()
    {
        _mainButtonText.text = Game.Localization.Localization.GetText(_menuTag, true);
    }

    void OnDestroy()
    {
        _pauseMenuView.onOpen -= OnMenuViewOpen;
        _pauseMenuView.onClosed -= OnMenuViewClosed;
        _pauseMenuView.onClick -= OnMenuViewButtonClick;
    }

    public bool IsMenuVisible
    {
        get { return _pauseMenuView.visible; }
    }

    public void ShowMenu()
    {
        _pauseMenuView.Show();
    }

    public void HideMenu()
    {
        _pauseMenuView.Hide();
    }

    public void ShowMenuButton()
    {
        _menuButton.gameObject.SetActive(true);
    }

    public void HideMenuButton()
    {
        _menuButton.gameObject.SetActive(false);
    }

    private void OnMenuViewOpen()
    {
        BringToFront();

        // Refreshing first makes the view correct as it appears; the match subscriptions below
        // then keep it current until it closes.
        UpdatePauseMenuView();

        // With no match instance nothing is subscribed, and UpdatePauseMenuView also returns
        // early, so the view keeps its last values.
        if (Match.instance != null)
        {
            Match.instance.MatchStartedEvent += OnMatchStarted;
            Match.instance.MatchFinishedEvent += OnMatchFinished;
        }
    }

    private void OnMenuViewClosed()
    {
        if (Match.instance != null)
        {
            Match.instance.MatchStartedEvent -= OnMatchStarted;
            Match.instance.MatchFinishedEvent -= OnMatchFinished;
        }
    }

    private void OnMenuViewButtonClick(PauseMenuView.ButtonID buttonID)
    {
        // Up runs changeRobot and then closes the menu; Down runs leaveGame and leaves the menu
        // open. Any other ID is ignored.
        if (buttonID == PauseMenuView.ButtonID.Up)
        {
            OnMenuViewUpButtonClick();
            HideMenu();
        }
        else if (buttonID == PauseMenuView.ButtonID.Down)
        {
            OnMenuViewDownButtonClick();
        }
    }

    private void OnMenuViewUpButtonClick()
    {
        if (changeRobot != null) changeRobot();
    }

    private void OnMenuViewDownButtonClick()
    {
        if (leaveGame != null) leaveGame();
    }

    private void OnMatchStarted()
    {
        UpdatePauseMenuView();
    }

    private void OnMatchFinished(MatchState newMatchState, MatchState prevMatchState)
    {
        UpdatePauseMenuView();
    }

    private void UpdatePauseMenuView()
    {
        if (Match.instance == null) return;
        _pauseMenuView.matchInProgress = Match.instance.matchState == MatchState.InProgress;
        _pauseMenuView.robotsAvailable = Match.instance.availableMechsCount;
    }

    private void BringToFront()
    {
        transform.SetAsLastSibling();
    }
}
