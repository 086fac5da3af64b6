using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Common;
using Game.Core;
using UnityEngine;

namespace Game.Requests
{
	/// <summary>
	/// A server call that is tried again after a failure until it succeeds or maxTryCount tries
	/// have failed (a negative count tries for ever). Try number i (from 0) gets timeouts[i]
	/// seconds, the last entry serving the later tries: a try that has no answer by then is dropped
	/// and counts as failed, and after a failure the next try starts when the failed one's time is
	/// up. Without timeouts a try waits for its answer as long as it takes and a failure is tried
	/// again on the next frame. The callbacks get the request itself, its Response set on success.
	/// </summary>
	public abstract class Request<TResponse, TSelf> : IRequest, IUpdatable
		where TSelf : Request<TResponse, TSelf>
	{
		public delegate void OnSuccess(TSelf sender);

		public delegate void OnFailure(TSelf sender);

		private readonly OnSuccess _onSuccess;
		private readonly OnFailure _onFailure;
		private readonly int _maxTryCount;
		private readonly float[] _timeouts;

		private Holder _holder;
		private int _tryCount;
		private float _tryStartTime;
		private bool _waitingToRetry;

		protected Request(OnSuccess onSuccess, OnFailure onFailure, int maxTryCount, float[] timeouts)
		{
			_onSuccess = onSuccess;
			_onFailure = onFailure;
			_maxTryCount = maxTryCount;
			_timeouts = timeouts;
			State = State.CREATED;
		}

		public State State { get; private set; }

		public TResponse Response { get; private set; }

		/// <summary>
		/// Sends the first try; a request that was started or stopped before is left as it is.
		/// </summary>
		public void Start()
		{
			if (State != State.CREATED)
				return;
			State = State.ACTIVE;
			SendTry();
		}

		/// <summary>
		/// Drops the request: the pending try is released and no callback comes any more.
		/// </summary>
		public void Stop()
		{
			if (State != State.CLOSED)
				Close();
		}

		public bool IsActive()
		{
			return State == State.ACTIVE;
		}

		public bool IsClosed()
		{
			return State == State.CLOSED;
		}

		/// <summary>
		/// Sends one try; the returned holder is released when the try is dropped.
		/// </summary>
		protected abstract Holder DoRequest(Action<TResponse> onSuccess, ErrorCallback onFailure);

		private void SendTry()
		{
			var tryNumber = ++_tryCount;
			_waitingToRetry = false;
			_tryStartTime = Time.realtimeSinceStartup;
			var holder = DoRequest(
				response => OnAnswer(tryNumber, response),
				(status, code, message) => OnError(tryNumber));
			if (IsCurrentTry(tryNumber))
			{
				_holder = holder;
				if (CurrentTimeout() > 0f)
					UpdateQueue.AddToUpdateQueue(this);
				else
					UpdateQueue.RemoveFromUpdateQueue(this);
			}
			else
			{
				// The try was answered while it was being sent.
				holder.SafeRelease();
			}
		}

		private bool IsCurrentTry(int tryNumber)
		{
			return State == State.ACTIVE && !_waitingToRetry && tryNumber == _tryCount;
		}

		private float CurrentTimeout()
		{
			if (_timeouts == null || _timeouts.Length == 0)
				return 0f;
			return _timeouts[Math.Min(_tryCount - 1, _timeouts.Length - 1)];
		}

		private void OnAnswer(int tryNumber, TResponse response)
		{
			if (!IsCurrentTry(tryNumber))
				return;
			Response = response;
			Close();
			if (_onSuccess != null)
				_onSuccess((TSelf)this);
		}

		private void OnError(int tryNumber)
		{
			if (!IsCurrentTry(tryNumber))
				return;
			Holder.SafeRelease(ref _holder);
			if (_maxTryCount >= 0 && _tryCount >= _maxTryCount)
			{
				Close();
				if (_onFailure != null)
					_onFailure((TSelf)this);
				return;
			}
			_waitingToRetry = true;
			UpdateQueue.AddToUpdateQueue(this);
		}

		private void Close()
		{
			State = State.CLOSED;
			_waitingToRetry = false;
			Holder.SafeRelease(ref _holder);
			UpdateQueue.RemoveFromUpdateQueue(this);
		}

		#region IUpdatable

		IUpdatable IUpdatable.next { get; set; }

		IUpdatable IUpdatable.prev { get; set; }

		void IUpdatable.DoUpdate()
		{
			var timeUp = Time.realtimeSinceStartup - _tryStartTime >= CurrentTimeout();
			if (_waitingToRetry)
			{
				if (timeUp)
					SendTry();
			}
			else if (timeUp && CurrentTimeout() > 0f)
			{
				OnError(_tryCount);
			}
		}

		#endregion
	}
}
