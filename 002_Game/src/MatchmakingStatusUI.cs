/*
 * Shows the matchmaker's state, or its unmatched player count, in one text mesh and the time spent
 * waiting in another. Awake swaps each serialized text key for its localized string, so the
 * strings are ready before Start subscribes to the matchmaker's state and player-count events and
 * starts the timer coroutine. OnDestroy removes both subscriptions. The status text is rewritten
 * from the current state on each event, while the timer ticks once a second whatever the state.
 */
using System.Collections;
using Game.Localization;
using UI.Services;
using UnityEngine;

public class MatchmakingStatusUI : MonoBehaviour
{
	[SerializeField] private string _disconnectedText;
	[SerializeField] private string _connectingText;
	[SerializeField] private string _playerCountFormat;
	[SerializeField] private string _goingToMatchText;
	[SerializeField] private TextMesh _playerCountTextMesh;

	private float _maxMatchingTime;
	[SerializeField] private string _waitingTimerFormat;
	[SerializeField] private string _notEnoughPlayersText;
	[SerializeField] private TextMesh _waitingTimerTextMesh;
	private YieldInstruction _updateWaitingTimerInterval;

	private void Awake()
	{
		// One WaitForSeconds is built here and yielded on every pass of the timer loop, so ticking
		// allocates nothing new.
		_updateWaitingTimerInterval = new WaitForSeconds(1.0f);
		Localize();
	}

	private void Start()
	{
		IServerMatchmaker matchmaker = MatchMakingController.Matchmaker;
		matchmaker.MatchmakerStateChangedEvent += OnMatchmakerStateChanged;
		matchmaker.UnmatchedPlayerCountChangedEvent += OnMatchmakerPlayerCountChanged;
		StartCoroutine(UpdateWaitingTimerCoroutine());
	}

	private void OnDestroy()
	{
		IServerMatchmaker matchmaker = MatchMakingController.Matchmaker;
		if (matchmaker != null)
		{
			matchmaker.MatchmakerStateChangedEvent -= OnMatchmakerStateChanged;
			matchmaker.UnmatchedPlayerCountChangedEvent -= OnMatchmakerPlayerCountChanged;
		}

		_connectingText = null;
		_playerCountFormat = null;
		_playerCountTextMesh = null;
		_waitingTimerFormat = null;
		_notEnoughPlayersText = null;
		_waitingTimerTextMesh = null;
		_updateWaitingTimerInterval = null;
	}

	private void OnMatchmakerStateChanged(MatchmakerState newState, MatchmakerState oldState)
	{
		// Connected and Matching both show the live count; any state not listed shows
		// _disconnectedText.
		switch (newState)
		{
			case MatchmakerState.Connecting:
				_playerCountTextMesh.text = _connectingText;
				break;
			case MatchmakerState.Connected:
			case MatchmakerState.Matching:
				UpdateUnmatchedPlayerCount();
				break;
			case MatchmakerState.GoingToMatch:
				_playerCountTextMesh.text = _goingToMatchText;
				break;
			default:
				_playerCountTextMesh.text = _disconnectedText;
				break;
		}
	}

	private void OnMatchmakerPlayerCountChanged(int newPlayerCount, int oldPlayerCount)
	{
		// Only update playerCount when searching for matchmaking
		MatchmakerState state = MatchMakingController.Matchmaker.State;
		if (state == MatchmakerState.Matching || state == MatchmakerState.Connected)
		{
			UpdateUnmatchedPlayerCount();
		}
	}

	private void UpdateUnmatchedPlayerCount()
	{
		_playerCountTextMesh.text = string.Format(_playerCountFormat, MatchMakingController.Matchmaker.UnmatchedPlayerCount);
	}

	private IEnumerator UpdateWaitingTimerCoroutine()
	{
		// Time.time when the coroutine starts, in Start, is the zero point; 65 seconds later
		// GetStringForSeconds receives 65. The loop has no exit and ends only when Unity stops the
		// coroutine along with this object.
		float startTime = Time.time;
		while (true)
		{
			_waitingTimerTextMesh.text = string.Format(_waitingTimerFormat, UIUtils.GetStringForSeconds(Time.time - startTime));
			yield return _updateWaitingTimerInterval;
		}
	}

	private void Localize()
	{
		// Each field holds a key set in the inspector and is overwritten with its localized text,
		// so Localize must run only once per instance.
		_disconnectedText = Localization.GetText(_disconnectedText);
		_connectingText = Localization.GetText(_connectingText);
		_playerCountFormat = Localization.GetText(_playerCountFormat);
		_goingToMatchText = Localization.GetText(_goingToMatchText);
		_waitingTimerFormat = Localization.GetText(_waitingTimerFormat);
		_notEnoughPlayersText = Localization.GetText(_notEnoughPlayersText);
	}
}
