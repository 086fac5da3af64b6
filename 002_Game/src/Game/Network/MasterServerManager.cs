using System;
using Game.Core;

namespace Game.Network
{
	/// <summary>
	/// Picks the master server a match or matchmaker connects to (ApplicationContext.
	/// MasterServerManager), among the NetworkManager's master servers: the preferred one first, and
	/// once marked dirty after a failure, the next one in the list.
	/// </summary>
	public class MasterServerManager : Service
	{
		private int _currentIndex = -1;
		private bool _locked;

		/// <summary>
		/// Answers the chosen server's host and port, or fails when the NetworkManager has no master
		/// server. A released holder gets no answer.
		/// </summary>
		public Holder GetMasterServer(Action<string, int> onSuccess, Action onFail)
		{
			var holder = new SimpleHolder();
			var network = NetworkManager.instance;
			if (network == null || network.masterServers == null || network.masterServers.Length == 0)
			{
				holder.SafeDeliver(onFail);
				return holder;
			}

			if (_currentIndex < 0 || _currentIndex >= network.masterServers.Length)
			{
				int preferred = network.preferredServerIndex;
				_currentIndex = preferred >= 0 && preferred < network.masterServers.Length ? preferred : 0;
			}

			string host;
			int port;
			if (!NetworkManager.TryParseAddress(network.masterServers[_currentIndex], out host, out port))
			{
				holder.SafeDeliver(onFail);
				return holder;
			}

			holder.SafeDeliver(() => onSuccess(host, port));
			return holder;
		}

		/// <summary>
		/// Chooses the listed server at that host and port (the one a squad invite names); an
		/// address not listed leaves the choice as it is.
		/// </summary>
		public void SetCurrentServer(string address, int port)
		{
			var network = NetworkManager.instance;
			if (network == null || network.masterServers == null || string.IsNullOrEmpty(address))
				return;
			for (int i = 0; i < network.masterServers.Length; i++)
			{
				string host;
				int serverPort;
				if (NetworkManager.TryParseAddress(network.masterServers[i], out host, out serverPort) && host == address && serverPort == port)
				{
					_currentIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// Keeps the chosen server (SquadManager, while the player is in a squad: its members meet
		/// on one server): a failure no longer moves on to the next one.
		/// </summary>
		public void LockCurrentServer()
		{
			_locked = true;
		}

		public void UnlockCurrentServer()
		{
			_locked = false;
		}

		/// <summary>
		/// The chosen server failed (unless locked): the next search takes the next server in the list.
		/// </summary>
		public void SetDirty()
		{
			if (_locked)
				return;
			var network = NetworkManager.instance;
			int count = network != null && network.masterServers != null ? network.masterServers.Length : 0;
			_currentIndex = count > 0 && _currentIndex >= 0 ? (_currentIndex + 1) % count : -1;
		}
	}
}
