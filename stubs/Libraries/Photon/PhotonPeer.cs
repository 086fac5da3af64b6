// Stands in for ExitGames.Client.Photon.PhotonPeer: a client connection to the in-process Photon cloud (PhotonCloud); what the cloud sends arrives on a later Service call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	public class PhotonPeer
	{
		/// <summary>
		/// Seconds between two pings; each ping gives a new round-trip sample.
		/// </summary>
		private const float PingInterval = 1f;

		private readonly Queue<Action> _incoming = new Queue<Action>();
		private readonly System.Collections.Concurrent.ConcurrentQueue<EventData> _pushed = new System.Collections.Concurrent.ConcurrentQueue<EventData>();
		private readonly Queue<KeyValuePair<byte, Dictionary<byte, object>>> _outgoing = new Queue<KeyValuePair<byte, Dictionary<byte, object>>>();
		private readonly System.Random _jitter = new System.Random(1);
		private float _lastPingTime;

		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
		{
			Listener = listener;
		}

		public IPhotonPeerListener Listener { get; protected set; }

		public PeerStateValue PeerState { get; private set; }

		/// <summary>
		/// The address of the last Connect; null before the first.
		/// </summary>
		public string ServerAddress { get; private set; }

		/// <summary>
		/// Milliseconds, from the last ping over the loopback.
		/// </summary>
		public int RoundTripTime { get; private set; }

		public int RoundTripTimeVariance { get; private set; }

		/// <summary>
		/// What came from the cloud: each event and operation response as one packet.
		/// </summary>
		public TrafficStats TrafficStatsIncoming { get; } = new TrafficStats();

		/// <summary>
		/// What went to the cloud: each operation as one packet.
		/// </summary>
		public TrafficStats TrafficStatsOutgoing { get; } = new TrafficStats();

		/// <summary>
		/// The cloud's clock in milliseconds: the host's real time since start (wraps like Photon's).
		/// </summary>
		public int ServerTimeInMilliSeconds
		{
			get { return unchecked((int)(long)(Time.realtimeSinceStartup * 1000.0)); }
		}

		/// <summary>
		/// False unless disconnected. StatusCode.Connect comes on a later Service call.
		/// </summary>
		public virtual bool Connect(string serverAddress, string applicationName)
		{
			if (PeerState != PeerStateValue.Disconnected)
			{
				Report("Connect() can't be called if peer is not Disconnected. Not connecting.");
				return false;
			}
			ServerAddress = serverAddress;
			PeerState = PeerStateValue.Connecting;
			_incoming.Enqueue(delegate
			{
				PeerState = PeerStateValue.Connected;
				_lastPingTime = Time.realtimeSinceStartup;
				Listener.OnStatusChanged(StatusCode.Connect);
			});
			return true;
		}

		/// <summary>
		/// Drops whatever is still queued either way; StatusCode.Disconnect comes on a later Service call.
		/// </summary>
		public virtual void Disconnect()
		{
			if (PeerState == PeerStateValue.Disconnected || PeerState == PeerStateValue.Disconnecting)
				return;
			PeerState = PeerStateValue.Disconnecting;
			_incoming.Clear();
			_outgoing.Clear();
			_incoming.Enqueue(delegate
			{
				PeerState = PeerStateValue.Disconnected;
				Listener.OnStatusChanged(StatusCode.Disconnect);
			});
		}

		/// <summary>
		/// Delivers what arrived before this call to the listener, then sends the queued operations
		/// (their answers arrive on a later call) and pings.
		/// </summary>
		public virtual void Service()
		{
			EventData pushed;
			while (_pushed.TryDequeue(out pushed))
				Deliver(pushed);
			for (int count = _incoming.Count; count > 0 && _incoming.Count > 0; count--)
				_incoming.Dequeue()();

			while (_outgoing.Count > 0)
			{
				var operation = _outgoing.Dequeue();
				var response = Answer(operation.Key, operation.Value);
				if (response != null)
				{
					TrafficStatsIncoming.Count(response.Parameters);
					_incoming.Enqueue(() => Listener.OnOperationResponse(response));
				}
			}

			if (PeerState == PeerStateValue.Connected && Time.realtimeSinceStartup - _lastPingTime >= PingInterval)
				Ping();
		}

		/// <summary>
		/// Queues a custom operation for the cloud's handler. False (and a DebugReturn) when not connected.
		/// </summary>
		public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
		{
			if (PeerState != PeerStateValue.Connected)
			{
				Report("Cannot send op: " + customOpCode + "! Not connected. PeerState: " + PeerState);
				return false;
			}
			SendOperation(customOpCode, customOpParameters);
			return true;
		}

		protected void SendOperation(byte operationCode, Dictionary<byte, object> parameters)
		{
			TrafficStatsOutgoing.Count(parameters);
			_outgoing.Enqueue(new KeyValuePair<byte, Dictionary<byte, object>>(operationCode, parameters ?? new Dictionary<byte, object>()));
		}

		/// <summary>
		/// The server's answer to an operation: by default PhotonCloud's handler, which refuses all
		/// while none is set. Null means no answer.
		/// </summary>
		protected virtual OperationResponse Answer(byte operationCode, Dictionary<byte, object> parameters)
		{
			var handler = PhotonCloud.OperationHandler;
			if (handler != null)
				return handler(this, operationCode, parameters);
			return new OperationResponse
			{
				OperationCode = operationCode,
				ReturnCode = ErrorCode.OperationNotAllowedInCurrentState,
				DebugMessage = "No server handles custom operations here"
			};
		}

		/// <summary>
		/// Queues an event from the cloud for the listener; the cloud's other threads may send.
		/// </summary>
		internal void Receive(EventData eventData)
		{
			_pushed.Enqueue(eventData);
		}

		private void Deliver(EventData eventData)
		{
			if (PeerState == PeerStateValue.Connected)
			{
				TrafficStatsIncoming.Count(eventData.Parameters);
				_incoming.Enqueue(() => Listener.OnEvent(eventData));
			}
		}

		/// <summary>
		/// A loopback round trip takes a few milliseconds, never quite the same twice.
		/// </summary>
		private void Ping()
		{
			_lastPingTime = Time.realtimeSinceStartup;
			int sample = _jitter.Next(1, 10);
			RoundTripTimeVariance = Math.Abs(sample - RoundTripTime);
			RoundTripTime = sample;
		}

		private void Report(string message)
		{
			if (Listener != null)
				Listener.DebugReturn(DebugLevel.ERROR, message);
		}
	}
}
