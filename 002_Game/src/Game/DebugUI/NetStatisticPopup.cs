/*
 * Debug popup that shows live network counters and traffic from a gathering service. Becoming
 * enabled, or any toggle change, picks the source: the battle gathering service found in the scene
 * when the battle toggle is on, otherwise no source. SetDataSource moves the
 * OnStatisticUpdatedEvent subscription from the old source to the new one and redraws once. After
 * that, each update event redraws every label. Becoming disabled passes null, so a hidden popup
 * stops listening.
 */
using Game.Core.NetworkSatistic;

namespace Game.DebugUI
{
	using UnityEngine;
	using UnityEngine.UI;

	public class NetStatisticPopup : MonoBehaviour
	{
		[SerializeField]
		private Text _pingLabel;

		[SerializeField]
		private Text _incomingMessageCountLabel;

		[SerializeField]
		private Text _outgoingMessageCountLabel;

		[SerializeField]
		private Text _incomingTrafficLabel;

		[SerializeField]
		private Text _outgoingTrafficLabel;

		[SerializeField]
		private Text _incomingTrafficPerSecondLabel;

		[SerializeField]
		private Text _outgoingTrafficRerSecondLabel;

		[SerializeField]
		private Text _maxIncomingTrafficPerSecondLabel;

		[SerializeField]
		private Text _maxOutgoingTrafficRerSecondLabel;

		[SerializeField]
		private Text _incomingPacketsCountLabel;

		[SerializeField]
		private Text _outgoingPacketsCountLabel;

		[SerializeField]
		private Text _incomingPacketsPerSecondLabel;

		[SerializeField]
		private Text _outgoingPacketsPerSecondLabel;

		[SerializeField]
		private Toggle _hangarSourceToggle;

		[SerializeField]
		private Toggle _battleSourceToggle;
		/// <summary>
		/// The source currently subscribed to. It is null when nothing is shown, and it is
		/// subscribed only while it is non-null.
		/// </summary>
		private NetworkStatisticGatheringService _dataSource;

		public void Close()
		{
			// Destroying the object triggers OnDisable, which drops the event subscription.
			Destroy(gameObject);
		}

		public void OnToggleValueChanged()
		{
			UpdateDataSource();
		}

		void OnEnable()
		{
			UpdateDataSource();
		}

		void OnDisable()
		{
			SetDataSource(null);
		}

		private void SetDataSource(NetworkStatisticGatheringService dataSource)
		{
			// Passing the current source again does nothing. This stops a second subscription of
			// the same handler and skips a needless redraw.
			if (_dataSource != dataSource)
			{
				if (_dataSource != null)
				{
					_dataSource.OnStatisticUpdatedEvent -= OnStatisticUpdated;
				}

				_dataSource = dataSource;

				if (_dataSource != null)
				{
					_dataSource.OnStatisticUpdatedEvent += OnStatisticUpdated;
				}

				// Redraws right away so the labels match the new source without waiting for its
				// next event.
				UpdateContent();
			}
		}

		/// <summary>
		/// The battle's statistics while its toggle is on (the scene's gathering service); the
		/// hangar's connection has no gathering service in the tree, so its toggle shows none.
		/// </summary>
		private void UpdateDataSource()
		{
			// A missing battle toggle counts as off.
			var battle = _battleSourceToggle != null && _battleSourceToggle.isOn;
			// Searches the scene for the battle service. If none is present, the popup gets no
			// source.
			SetDataSource(battle ? FindObjectOfType<BattleNetworkStatisticGatheringService>() : null);
		}

		private void OnStatisticUpdated()
		{
			UpdateContent();
		}

		private void UpdateContent()
		{
			// The same unit variable is shared by every traffic line. Arguments are evaluated left
			// to right, so each Rescale call writes the unit before that same Format call reads
			// it.
			Statistic.Unit unit;
			// With no source, the labels show the Statistic type's default value.
			var statistic = _dataSource != null ? _dataSource.Statistic : default(Statistic);
			_pingLabel.text = string.Format("ping: {0} ms", statistic.Ping);
			_incomingMessageCountLabel.text = string.Format("incoming messages: {0}", statistic.IncomingMessageCount);
			_outgoingMessageCountLabel.text = string.Format("outgoing messages: {0}", statistic.OutgoingMessageCount);
			// F2 prints the rescaled amount with two decimal places, followed by the unit Rescale
			// chose.
			_incomingTrafficLabel.text = string.Format("incoming traffic: {0:F2} {1}", Statistic.Rescale(statistic.IncomingTraffic, out unit), unit);
			_outgoingTrafficLabel.text = string.Format("outgoing traffic: {0:F2} {1}", Statistic.Rescale(statistic.OutgoingTraffic, out unit), unit);
			_incomingTrafficPerSecondLabel.text = string.Format("incoming traffic speed: {0:F2} {1}/sec", Statistic.Rescale(statistic.IncomingTrafficPerSecong, out unit), unit);
			_outgoingTrafficRerSecondLabel.text = string.Format("outgoing traffic speed: {0:F2} {1}/sec", Statistic.Rescale(statistic.OutgoingTrafficPerSecong, out unit), unit);
			_maxIncomingTrafficPerSecondLabel.text = string.Format("max: {0:F2} {1}/sec", Statistic.Rescale(statistic.MaxIncomingTrafficPerSecong, out unit), unit);
			_maxOutgoingTrafficRerSecondLabel.text = string.Format("max: {0:F2} {1}/sec", Statistic.Rescale(statistic.MaxOutgoingTrafficPerSecong, out unit), unit);
			_incomingPacketsCountLabel.text = string.Format("incoming packets: {0}", statistic.IncomingPacketsCount);
			_outgoingPacketsCountLabel.text = string.Format("outgoing packets: {0}", statistic.OutgoingPacketsCount);
			_incomingPacketsPerSecondLabel.text = string.Format("incoming packets per second: {0}", statistic.IncomingPacketsPerSecond);
			_outgoingPacketsPerSecondLabel.text = string.Format("outgoing packets per second: {0}", statistic.OutgoingPacketsPerSecond);
		}
	}
}
