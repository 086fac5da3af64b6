using System;
using Game.Common;
using Scripts.Utils;
using UnityEngine;

namespace Game.Utils.Timers
{
	/// <summary>
	/// A countdown in real time. It waits (Idle) until started, runs for InitialTime seconds, then
	/// stops and raises Expired once.
	/// </summary>
	public class Timer : IUpdatable
	{
		public enum TimerState
		{
			Idle,
			Running,
			Stopped
		}

		private readonly float _initialTime;
		private float _endTime;

		public Timer(float initialTime)
		{
			_initialTime = initialTime;
		}

		public event Action Expired;

		public IUpdatable next { get; set; }
		public IUpdatable prev { get; set; }

		public TimerState State { get; private set; }

		public float InitialTime => _initialTime;

		/// <summary>
		/// Seconds left while running; the whole time before the start and zero once stopped.
		/// </summary>
		public float RemainingTime
		{
			get
			{
				switch (State)
				{
					case TimerState.Running:
						return Mathf.Max(0f, _endTime - Time.realtimeSinceStartup);
					case TimerState.Idle:
						return _initialTime;
					default:
						return 0f;
				}
			}
		}

		/// <summary>
		/// A running timer keeps its countdown unless forceNew restarts it from InitialTime.
		/// </summary>
		public void StartTimer(bool forceNew)
		{
			if (State == TimerState.Running && !forceNew)
			{
				return;
			}

			_endTime = Time.realtimeSinceStartup + _initialTime;
			State = TimerState.Running;
			if (!UpdateQueue.IsUpdating(this))
			{
				UpdateQueue.AddToUpdateQueue(this);
			}
		}

		/// <summary>
		/// Stops without raising Expired.
		/// </summary>
		public void Stop()
		{
			State = TimerState.Stopped;
			if (UpdateQueue.IsUpdating(this))
			{
				UpdateQueue.RemoveFromUpdateQueue(this);
			}
		}

		public void DoUpdate()
		{
			if (State == TimerState.Running && Time.realtimeSinceStartup >= _endTime)
			{
				Stop();
				Expired.SafeInvoke();
			}
		}
	}
}
