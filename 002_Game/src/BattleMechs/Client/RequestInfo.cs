using System;
using ExitGames.Client.Photon;
using UnityEngine;

namespace BattleMechs.Client
{
	/// <summary>
	/// A hangar request waiting for its answer: route, number, payload until sent, callbacks and
	/// a watch on real time for the timeout.
	/// </summary>
	public class RequestInfo
	{
		public readonly int requestNumber;
		public readonly string requestId;
		public byte[] sendData;
		public bool isSended;
		public readonly Action<OperationResponse> successCallback;
		public readonly ErrorCallback failCallback;

		private float _watchStart;
		private float _stoppedElapsed = -1f;

		public RequestInfo(int requestNumber, string requestId, byte[] sendData, bool requireSession, Action<OperationResponse> successCallback, ErrorCallback failCallback)
		{
			this.requestNumber = requestNumber;
			this.requestId = requestId;
			this.sendData = sendData;
			RequireSession = requireSession;
			this.successCallback = successCallback;
			this.failCallback = failCallback;
			ResetWatch();
		}

		public bool RequireSession { get; private set; }

		/// <summary>
		/// Milliseconds the request has waited since it was made or its watch was last reset; a
		/// stopped watch keeps the time it had.
		/// </summary>
		public long ElapsedTime()
		{
			float elapsed = _stoppedElapsed >= 0f ? _stoppedElapsed : Time.realtimeSinceStartup - _watchStart;
			return (long)(elapsed * 1000f);
		}

		/// <summary>
		/// Holds the time while the request waits for something else (a login).
		/// </summary>
		public void StopWatch()
		{
			_stoppedElapsed = Time.realtimeSinceStartup - _watchStart;
		}

		public void ResetWatch()
		{
			_watchStart = Time.realtimeSinceStartup;
			_stoppedElapsed = -1f;
		}
	}
}
