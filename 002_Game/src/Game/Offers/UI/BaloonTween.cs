using System;
using UnityEngine;

namespace Game.Offers.UI
{
	/// <summary>
	/// Where a balloon is in its run: it grows at its target (Forward), stays (Shown), shrinks away
	/// (Backward), and rests hidden (Idle).
	/// </summary>
	public enum BaloonTweenStates
	{
		Idle,
		Forward,
		Shown,
		Backward
	}

	/// <summary>
	/// A balloon that pops up at a target transform, stays for a given time, then shrinks away and
	/// reports that it is done.
	/// </summary>
	public class BaloonTween : MonoBehaviour
	{
		[SerializeField]
		private float _moveDuration = 0.3f;

		private Transform _target;
		private float _idleDuration;
		private float _stateTime;
		private Action _onFinished;

		public BaloonTweenStates State { get; private set; }

		public bool InProgress
		{
			get { return State != BaloonTweenStates.Idle; }
		}

		/// <param name="idleDuration">Seconds the balloon stays at full size.</param>
		/// <param name="onFinished">Called once the balloon has shrunk away.</param>
		public void StartMovement(Transform target, float idleDuration, Action onFinished)
		{
			_target = target;
			_idleDuration = idleDuration;
			_onFinished = onFinished;
			transform.position = target.position;
			transform.localScale = Vector3.zero;
			SetState(BaloonTweenStates.Forward);
		}

		/// <summary>
		/// Shrinks the balloon away now; one that is already going or gone is left as it is.
		/// </summary>
		public void Hide()
		{
			if (State == BaloonTweenStates.Forward || State == BaloonTweenStates.Shown)
				SetState(BaloonTweenStates.Backward);
		}

		private void SetState(BaloonTweenStates state)
		{
			State = state;
			_stateTime = 0f;
		}

		private void Update()
		{
			if (State == BaloonTweenStates.Idle)
				return;
			_stateTime += Time.deltaTime;
			// The balloon follows its target while that lives; a lost target sends it away.
			if (_target != null)
				transform.position = _target.position;
			else if (State != BaloonTweenStates.Backward)
				SetState(BaloonTweenStates.Backward);
			var progress = _moveDuration > 0f ? Mathf.Clamp01(_stateTime / _moveDuration) : 1f;
			switch (State)
			{
				case BaloonTweenStates.Forward:
					transform.localScale = Vector3.one * progress;
					if (progress >= 1f)
						SetState(BaloonTweenStates.Shown);
					break;
				case BaloonTweenStates.Shown:
					if (_stateTime >= _idleDuration)
						SetState(BaloonTweenStates.Backward);
					break;
				case BaloonTweenStates.Backward:
					transform.localScale = Vector3.one * (1f - progress);
					if (progress >= 1f)
						Finish();
					break;
			}
		}

		private void Finish()
		{
			SetState(BaloonTweenStates.Idle);
			_target = null;
			var onFinished = _onFinished;
			_onFinished = null;
			if (onFinished != null)
				onFinished();
		}
	}
}
