/*
 * Runs a self-contained pause menu: the menu button opens it, the close buttons hide it, the up
 * button opens either the spawn view or the spectator depending on whether robots remain, and the
 * down button leaves the match. Listeners are added in Start and removed in OnDestroy.
 */
using Game.Actor;
using Game.Localization;
using Game.Match;
using UnityEngine;
using UnityEngine.UI;

public class GameplayUIPauseMenu : MonoBehaviour {

	[SerializeField] GameObject _parentMenu;
	[SerializeField] Button		_menuButton;
	[SerializeField] Text		_menuText;
	
	[SerializeField] Button[]	_closeButton;
	[SerializeField] Text		_mainText;
	
	[SerializeField] Button		_upButton;
	[SerializeField] Button		_downButton;
	[SerializeField] Text		_upText;
	[SerializeField] Text		_downText;
	[SerializeField] GameObject	_imageUp;
	[SerializeField] Text		_infoText;
	[SerializeField] GameObject	_spawnView;
	[SerializeField] SpectatorUI _spectator;

	const string _menuTag = "MENU";
	const string _leaveTag = "LeaveGame";
	const string _changeTag = "ChangeRobot";
	const string _cancelTag = "CANCEL";
	const string _seeTag = "SeeGame";
	const string _infoLeaveTag = "InfoLeaveGame";

	const string _changeUpIconYesRobot= "pauseMenuChangeRobor";
	const string _changeUpIconNoRobot = "pauseMenuSeeGame";

	// Use this for initialization
	void Start () {
		
		// The menu starts hidden whatever its state in the scene.
		HideMenu();
		_menuButton.onClick.AddListener(ShowMenu);
		for(int a = 0; a < _closeButton.Length; a++) {
			
			_closeButton[a].onClick.AddListener(HideMenu);
		}
		
		_upButton.onClick.AddListener(ChangeRobotSeeGame);
		_downButton.onClick.AddListener(LeaveGame);
		
		_menuText.text		= Game.Localization.Localization.GetText(_menuTag);
		_mainText.text		= Game.Localization.Localization.GetText(_menuTag);
		_downText.text		= Game.Localization.Localization.GetText(_leaveTag);
		_infoText.text		= Game.Localization.Localization.GetText(_infoLeaveTag);
	}
	
	void OnDestroy() {
		
		_menuButton.onClick.RemoveListener(ShowMenu);
		for(int a = 0; a < _closeButton.Length; a++) {
			_closeButton[a].onClick.RemoveListener(HideMenu);
		}
		_upButton.onClick.RemoveListener(ChangeRobotSeeGame);
		_downButton.onClick.RemoveListener(LeaveGame);
	}
	
	void ShowMenu() {
		
		_parentMenu.SetActive(true);
		// Opening the menu hides the spawn view and the spectator, so neither is shown alongside
		// it.
		_spawnView.SetActive(false);
		_spectator.Hide();
		
		// The up button's icon and caption follow the robot count when the menu opens: with at
		// least one available mech it offers a robot change, otherwise watching the game. No match
		// instance counts as zero robots.
		if(Match.instance != null && Match.instance.availableMechsCount > 0) {
			
			ChangeIconById.Change(_changeUpIconYesRobot, _imageUp);
			_upText.text 	= Game.Localization.Localization.GetText(_changeTag);
			
		} else {
			
			ChangeIconById.Change(_changeUpIconNoRobot, _imageUp);
			_upText.text 	= Game.Localization.Localization.GetText(_seeTag);
		}
	}
	
	void HideMenu() {
		
		_parentMenu.SetActive(false);
	}
	
	void ChangeRobotSeeGame() {
		
		HideMenu();
		
		// This repeats the check made in ShowMenu, so the action matches the caption unless the
		// count changed while the menu was open.
		if(Match.instance != null && Match.instance.availableMechsCount > 0) {
			
			_spawnView.SetActive(true);
			
		} else {
			
			_spectator.Show();
			
		}
	}
	
	void LeaveGame() {
		
		if (Match.instance != null)
		{
			Match.instance.LeaveMatch("Menu", -1, LeaveMatchReason.leave_from_pauseui);
		}
	}
}
