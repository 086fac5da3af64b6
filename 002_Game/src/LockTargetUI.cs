/*
 * Drives the target-lock UI for the player's actor. It finds that actor's LockTargetController,
 * follows its target and lock-state events, and toggles the lock button, its faded placeholder,
 * the double marker and the limits display. Subscriptions run from OnEnable to OnDisable and are
 * skipped entirely when Player.showLockChangeTarget is false. Actor changes and match end both go
 * through OnPlayerActorChanged, which unhooks any previous controller before hooking a new one.
 */
using Game.Actor;
using Game.Common;
using Game.Weapon;
using Game.Match;
using UnityEngine;
using UnityEngine.UI;


public class LockTargetUI : MonoBehaviour {
	
	[SerializeField] TargetLockLimitsUI _lockLimitsUI;
	[SerializeField] TargetDoubleMarkerUI _doubleMarkerUI;
	[SerializeField] ActionButtonDown _buttonLock;
	[SerializeField] GameObject _buttonLockOpacity;
	LockTargetController _targetController;

	[SerializeField] KeyCode _hotkey = KeyCode.BackQuote;

	/// <summary>
	/// This counter is static and only ever incremented here, so it counts lock clicks across all
	/// instances.
	/// </summary>
	public static int countClickButtonLock;

	void OnEnable() {
		
		if(!Player.showLockChangeTarget) {
            _buttonLock.gameObject.SetActive(false);
			_buttonLockOpacity.SetActive(false);
			_doubleMarkerUI.gameObject.SetActive(false);
			return;
		}
		
		this._buttonLock.OnClickAction += OnClickNext;
		if(Match.instance != null) {
			Match.instance.MatchFinishedEvent += MatchFinished;
		}
		PlayerActor.InstanceChangedEvent += OnPlayerActorChanged;
		OnPlayerActorChanged(PlayerActor.instance);
	}

	void OnDisable() {
		
		// This matches the early return in OnEnable, so events that were never subscribed are not
		// unsubscribed.
		if(!Player.showLockChangeTarget) {
			return;
		}
		
		this._buttonLock.OnClickAction -= OnClickNext;
		if(Match.instance != null) {
			Match.instance.MatchFinishedEvent -= MatchFinished;
		}
		PlayerActor.InstanceChangedEvent -= OnPlayerActorChanged;
		if(PlayerActor.instance != null) {
			OnPlayerActorChanged(null);
		}
	}

	void MatchFinished(MatchState newMatchState, MatchState prevMatchState) {
		
		OnPlayerActorChanged(null);
	}

	void OnPlayerActorChanged(IActor actor) {
		
		if(_targetController != null) {
			
			_targetController.TargetChangedEvent -= ChangeTarget;
			_targetController.LockStateChange -= SetLockState;
			_targetController = null;
		}
		
		if(actor != null) {
			
			// Only a LockTargetController is accepted; any other ITargetController leaves the
			// field null, so the lock UI is hidden.
			_targetController = actor.FindIface<ITargetController>() as LockTargetController;
			
			if(_targetController != null) {
				
				_targetController.TargetChangedEvent += ChangeTarget;
				_targetController.LockStateChange += SetLockState;
				
				SetLockState(_targetController.isLocked);
			}
		}
		
		// This runs even when no controller was found, so the button states are reset.
		ChangeTarget(_targetController != null ? _targetController.target : null);		
	}

    private void ChangeTarget(IAimTarget target)
    {
        if (_targetController == null)
        {
            _buttonLockOpacity.SetActive(false);
            _buttonLock.gameObject.SetActive(false);
            _doubleMarkerUI.gameObject.SetActive(false);
            return;
        }

        // A controller with no target shows the faded placeholder in place of the button.
        if (target == null)
        {
            _buttonLockOpacity.SetActive(true);
            _buttonLock.gameObject.SetActive(false);
            return;
        }

        _buttonLock.gameObject.SetActive(true);
        _buttonLockOpacity.SetActive(false);
    }

	void OnClickNext() {
		
		if(_targetController == null) {
			return;	
		}
		
		countClickButtonLock++;
		_targetController.LockTarget();
		
	}

	void SetLockState(bool lockTarget) {
		
        _lockLimitsUI.SetActive(lockTarget);
		_doubleMarkerUI.gameObject.SetActive(lockTarget);
		ChangeIconById.Change(lockTarget.ToString(), _buttonLock.gameObject);
	}
	
} // class LockTargetUI
