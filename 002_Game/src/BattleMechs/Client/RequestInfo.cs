using System;
using System.Diagnostics;
using ExitGames.Client.Photon;

namespace BattleMechs.Client
{
	/// <summary>
	/// A hangar request waiting for its answer: route, number, payload until sent, callbacks and
	/// a watch for the timeout.
	/// </summary>
	public class RequestInfo
	{
		public readonly int requestNumber;
		public readonly string requestId;
		public byte[] sendData;
		public bool isSended;
		public readonly Action<OperationResponse> successCallback;
		public readonly ErrorCallback failCallback;

		private readonly Stopwatch _watch = new Stopwatch();

		public RequestInfo(int requestNumber, string requestId, byte[] sendData, bool requireSession, Action<OperationResponse> successCallback, ErrorCallback failCallback)
		{
			this.requestNumber = requestNumber;
			this.requestId = requestId;
			this.sendData = sendData;
			RequireSession = requireSession;
			this.successCallback = successCallback;
			this.failCallback = failCallback;
			_watch.Start();
		}

		public bool RequireSession { get; private set; }

		/// <summary>
		/// Milliseconds the request has waited since it was made or its watch was last reset.
		/// </summary>
		public long ElapsedTime()
		{
			return _watch.ElapsedMilliseconds;
		}

		/// <summary>
		/// Holds the time while the request waits for something else (a login).
		/// </summary>
		public void StopWatch()
		{
			_watch.Stop();
		}

		public void ResetWatch()
		{
			_watch.Reset();
			_watch.Start();
		}
	}
}
