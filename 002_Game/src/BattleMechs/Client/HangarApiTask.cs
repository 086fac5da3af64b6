using System;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// One server call that is tried again after a failure, up to GetRetryCount more times; the
	/// error action runs only when the last try fails.
	/// </summary>
	public abstract class HangarApiTask
	{
		/// <summary>
		/// Releasing it releases the call in flight.
		/// </summary>
		private sealed class TaskHolder : Holder
		{
			public Holder Call;

			protected override void OnRelease()
			{
				Holder.SafeRelease(ref Call);
			}
		}

		private readonly Action _onError;
		private int _retriesLeft;
		private TaskHolder _holder;

		protected HangarApiTask(Action onError)
		{
			_onError = onError;
		}

		/// <summary>
		/// Starts the call; releasing the holder stops it and its retries.
		/// </summary>
		public Holder Execute()
		{
			_retriesLeft = GetRetryCount();
			_holder = new TaskHolder();
			Try();
			return _holder;
		}

		protected abstract Holder ExecuteApiCall();

		/// <summary>
		/// Tries after the first failed one.
		/// </summary>
		protected virtual int GetRetryCount()
		{
			return 0;
		}

		protected void OnError(int status, ResponseError code, ErrorMessage message)
		{
			if (!Holder.SafeCheck(_holder))
				return;
			if (_retriesLeft-- > 0)
				Try();
			else if (_onError != null)
				_onError();
		}

		private void Try()
		{
			_holder.Call = ExecuteApiCall();
		}
	}
}
