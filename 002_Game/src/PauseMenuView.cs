using System;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's pause menu panel (GameplayPauseUI): opened and closed, its up button changes the
/// robot (or watches the match when none is left), its down button leaves.
/// </summary>
public class PauseMenuView : MonoBehaviour
{
	public enum ButtonID
	{
		Up,
		Down,
	}

	private const string ChangeRobotTag = "ChangeRobot";
	private const string SeeGameTag = "SeeGame";

	[SerializeField]
	private GameObject _menu;
	[SerializeField]
	private Button _upButton;
	[SerializeField]
	private Button _downButton;
	[SerializeField]
	private Text _upText;

	private int _robotsAvailable;
	private bool _matchInProgress;

	public event Action onOpen;
	public event Action onClosed;
	public event Action<ButtonID> onClick;

	public bool visible
	{
		get { return _menu.activeSelf; }
	}

	/// <summary>
	/// The up button works only while the match runs.
	/// </summary>
	public bool matchInProgress
	{
		get { return _matchInProgress; }
		set
		{
			_matchInProgress = value;
			_upButton.interactable = value;
		}
	}

	/// <summary>
	/// The player's mechs left: with one, up changes the robot, else it watches the match.
	/// </summary>
	public int robotsAvailable
	{
		get { return _robotsAvailable; }
		set
		{
			_robotsAvailable = value;
			_upText.text = Localization.GetText(value > 0 ? ChangeRobotTag : SeeGameTag);
		}
	}

	private void Awake()
	{
		_upButton.onClick.AddListener(() => Click(ButtonID.Up));
		_downButton.onClick.AddListener(() => Click(ButtonID.Down));
	}

	public void Show()
	{
		if (visible)
		{
			return;
		}

		_menu.SetActive(true);
		if (onOpen != null)
		{
			onOpen();
		}
	}

	public void Hide()
	{
		if (!visible)
		{
			return;
		}

		_menu.SetActive(false);
		if (onClosed != null)
		{
			onClosed();
		}
	}

	private void Click(ButtonID buttonID)
	{
		if (onClick != null)
		{
			onClick(buttonID);
		}
	}
}
