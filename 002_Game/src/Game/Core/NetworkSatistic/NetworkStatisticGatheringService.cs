using System;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Game.Core.NetworkSatistic
{
	/// <summary>
	/// Samples a Photon peer's traffic once a second: the totals, the last second's share and the
	/// most a second has carried, then tells its listeners.
	/// </summary>
	public abstract class NetworkStatisticGatheringService : MonoBehaviour
	{
		private const float SamplePeriod = 1f;

		private Statistic _statistic;
		private float _lastSampleTime;

		public event Action OnStatisticUpdatedEvent;

		public Statistic Statistic
		{
			get { return _statistic; }
		}

		/// <summary>
		/// The connection sampled; none, nothing is gathered.
		/// </summary>
		protected abstract PhotonPeer Peer { get; }

		private void Update()
		{
			var elapsed = Time.realtimeSinceStartup - _lastSampleTime;
			if (elapsed < SamplePeriod)
			{
				return;
			}
			_lastSampleTime = Time.realtimeSinceStartup;

			var peer = Peer;
			if (peer == null)
			{
				return;
			}

			var previous = _statistic;
			var incoming = peer.TrafficStatsIncoming;
			var outgoing = peer.TrafficStatsOutgoing;
			_statistic.Ping = peer.RoundTripTime;
			_statistic.IncomingMessageCount = incoming.TotalCommandCount;
			_statistic.OutgoingMessageCount = outgoing.TotalCommandCount;
			_statistic.IncomingTraffic = (ulong)incoming.TotalPacketBytes;
			_statistic.OutgoingTraffic = (ulong)outgoing.TotalPacketBytes;
			_statistic.IncomingPacketsCount = incoming.TotalPacketCount;
			_statistic.OutgoingPacketsCount = outgoing.TotalPacketCount;

			// A new peer starts its counts again: its first second counts from zero.
			_statistic.IncomingTrafficPerSecong = PerSecond(_statistic.IncomingTraffic, previous.IncomingTraffic, elapsed);
			_statistic.OutgoingTrafficPerSecong = PerSecond(_statistic.OutgoingTraffic, previous.OutgoingTraffic, elapsed);
			_statistic.IncomingPacketsPerSecond = (int)PerSecond((ulong)_statistic.IncomingPacketsCount, (ulong)previous.IncomingPacketsCount, elapsed);
			_statistic.OutgoingPacketsPerSecond = (int)PerSecond((ulong)_statistic.OutgoingPacketsCount, (ulong)previous.OutgoingPacketsCount, elapsed);
			_statistic.MaxIncomingTrafficPerSecong = System.Math.Max(previous.MaxIncomingTrafficPerSecong, _statistic.IncomingTrafficPerSecong);
			_statistic.MaxOutgoingTrafficPerSecong = System.Math.Max(previous.MaxOutgoingTrafficPerSecong, _statistic.OutgoingTrafficPerSecong);

			if (OnStatisticUpdatedEvent != null)
			{
				OnStatisticUpdatedEvent();
			}
		}

		private static ulong PerSecond(ulong total, ulong previous, float elapsed)
		{
			var gained = total >= previous ? total - previous : total;
			return (ulong)(gained / elapsed);
		}
	}
}
