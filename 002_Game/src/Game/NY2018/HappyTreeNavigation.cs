/*
 * Moves and animates an object through a looping list of serialized commands. Start checks the
 * setup and begins the first command. Each Update either advances to the next command, wrapping
 * from the last back to the first, or, for a move command, steps toward its target. Timed commands
 * (wait, idle, dance) finish once their duration has passed since activation, and move commands
 * finish when the squared distance to the target falls below a threshold. Starting a command fires
 * the matching animator trigger unless layer 0 is already in that state.
 */
using UnityEngine;

namespace Game.NY2018
{
	public class HappyTreeNavigation : MonoBehaviour
	{
		[SerializeField] private Animator _animator;
		[SerializeField] private float _speed;
		[SerializeField] private float _angularSpeed;
		/// <summary>
		/// Compared with a squared distance, so it holds the square of the arrival radius, e.g.
		/// 0.25 for a radius of 0.5 units.
		/// </summary>
		[SerializeField] private float _sqrPositionThreshold;
		[SerializeField] private HappyTreeCommand[] _commands;

		private int _currentCommandIndex;
		/// <summary>
		/// Time.time when the current command started; timed commands count their duration from
		/// here.
		/// </summary>
		private float _lastTimeActivation;

		private readonly int _waitHash = Animator.StringToHash("Wait");
		private readonly int _idleHash = Animator.StringToHash("Idle");
		private readonly int _danceHash = Animator.StringToHash("Dance");
		private readonly int _walkHash = Animator.StringToHash("Walk");
		
		/// <summary>
		/// Full-path state hashes, compared with layer 0's current state so that a trigger is not
		/// set for a state that is already playing.
		/// </summary>
		private readonly int _waitStateHash = Animator.StringToHash("MotionLayer.Wait");
		private readonly int _idleStateHash = Animator.StringToHash("MotionLayer.Idle");
		private readonly int _danceStateHash = Animator.StringToHash("MotionLayer.Dance");
		private readonly int _walkStateHash = Animator.StringToHash("MotionLayer.Walk");

		private void Start()
		{
			if (_commands == null || _commands.Length == 0 || _animator == null)
			{
				enabled = false;
				return;
			}

			StartCommand();
		}

		private void Update()
		{
			if (IsCurrentCommandDone())
			{
				_currentCommandIndex++;

				if (_currentCommandIndex >= _commands.Length)
				{
					_currentCommandIndex = 0;
				}

				StartCommand();
			}
			else
			{
				var currentCommand = _commands[_currentCommandIndex];

				if (currentCommand.State == State.Move)
				{
					Navigate();
				}
			}
		}

		private bool IsCurrentCommandDone()
		{
			var currentCommand = _commands[_currentCommandIndex];

			switch (currentCommand.State)
			{
				case State.Wait:
				case State.Idle:
				case State.Dance:
					// Finishes once strictly more than Duration seconds have passed, e.g.
					// activation at 10 s with Duration 3 ends on the first frame after 13 s.
					return currentCommand.Duration + _lastTimeActivation < Time.time;
				case State.Move:
					return (currentCommand.Target.position - transform.position).sqrMagnitude < _sqrPositionThreshold;
			}

			// A value outside the enum counts as done at once, so the loop moves straight on.
			return true;
		}

		private void StartCommand()
		{
			var currentCommand = _commands[_currentCommandIndex];
			var currentState = _animator.GetCurrentAnimatorStateInfo(0);
			
			switch (currentCommand.State)
			{
				case State.Idle:
				{
					if (currentState.fullPathHash != _idleStateHash)
					{
						_animator.SetTrigger(_idleHash);
					}
					break;
				}
				case State.Wait:
				{
					if (currentState.fullPathHash != _waitStateHash)
					{
						_animator.SetTrigger(_waitHash);
					}
					break;
				}
				case State.Dance:
				{
					if (currentState.fullPathHash != _danceStateHash)
					{
						_animator.SetTrigger(_danceHash);
					}
					break;
				}
				case State.Move:
				{
					if (currentState.fullPathHash != _walkStateHash)
					{
						_animator.SetTrigger(_walkHash);
					}
					break;
				}
			}
			
			_lastTimeActivation = Time.time;
		}

		private void Navigate()
		{
			var currentCommand = _commands[_currentCommandIndex];

			var deltaVector = currentCommand.Target.position - transform.position;

			var targetDirection = deltaVector.normalized;

			var deltaPosition = targetDirection * _speed * Time.deltaTime;

			// Clamps the step so the last frame lands on the target instead of overshooting it.
			if (deltaPosition.sqrMagnitude > deltaVector.sqrMagnitude)
			{
				deltaPosition = deltaVector;
			}

			// The cross product gives the axis that turns forward toward the target; it is zero
			// when forward already points at or directly away from the target.
			var rotationAxis = Vector3.Cross(transform.forward, targetDirection);

			var angle = Vector3.Angle(transform.forward, targetDirection);

			var deltaAngularSpeed = _angularSpeed * Time.deltaTime;

			// Never turns more than the remaining angle, e.g. 90°/s over 0.02 s gives 1.8°, cut to
			// 1° when only 1° is left.
			deltaAngularSpeed = Mathf.Min(deltaAngularSpeed, angle);

			transform.Translate(deltaPosition, Space.World);

			transform.Rotate(rotationAxis, deltaAngularSpeed, Space.World);
		}

		private enum State
		{
			Wait,
			Idle,
			Dance,
			Move,
		}

		[System.Serializable]
		private class HappyTreeCommand
		{
			public State State;
			public Transform Target;
			public float Duration;
		}
	}
}
