using System;
using System.Collections;
using System.Linq;
using ExitGames.Client.Photon;
using Game.Network;

namespace BattleMechs.Client
{
	/// <summary>
	/// The hangar connection as others see it: its peer, whether the hangar room is joined, and
	/// moving it to a fresh room connection on the current or another server.
	/// </summary>
	public partial class HangarClient
	{
		public PhotonPeer Peer
		{
			get { return PhotonNetwork.networkingPeer; }
		}

		/// <summary>
		/// True while the hangar room is joined.
		/// </summary>
		public bool Connected
		{
			get
			{
				return PhotonNetwork.connectionStateDetailed == PeerState.Joined && PhotonNetwork.room != null &&
					   PhotonNetwork.room.name == _roomName;
			}
		}

		/// <summary>
		/// The room is the one the hangar client joins.
		/// </summary>
		public bool IsHangarRoom(string roomName)
		{
			return !string.IsNullOrEmpty(roomName) && roomName == _roomName;
		}

		/// <summary>
		/// Joins the hangar room anew on the server the client is on (the preferred one before any).
		/// With needWaitForAnswer, requests already sent get their answers (or time out) first.
		/// </summary>
		public void ReconnectToCurrent(Action onSuccess = null, Action<PeerTaskFailReason> onFail = null, bool needWaitForAnswer = false)
		{
			string address = PhotonNetwork.ServerAddress;
			if (string.IsNullOrEmpty(address))
			{
				Reconnect(null, 0, onSuccess, onFail, needWaitForAnswer);
				return;
			}
			int separator = address.LastIndexOf(':');
			Reconnect(address.Substring(0, separator), int.Parse(address.Substring(separator + 1)), onSuccess, onFail, needWaitForAnswer);
		}

		/// <summary>
		/// Leaves the current server and joins the hangar room on the given one.
		/// </summary>
		public void ReconnectTo(string address, int port, Action onSuccess, Action<PeerTaskFailReason> onFail)
		{
			Reconnect(address, port, onSuccess, onFail, false);
		}

		private void Reconnect(string address, int port, Action onSuccess, Action<PeerTaskFailReason> onFail, bool needWaitForAnswer)
		{
			_connecting = true;
			if (string.IsNullOrEmpty(_roomName))
				_roomName = string.Format("{0}_{1}_{2}", "hangar", NetworkManager.instance.platform, Guid.NewGuid());

			Action<NetworkManager.Result> onFinished = delegate(NetworkManager.Result result)
			{
				OnConnectionToHangarFinished(result);
				if (result == NetworkManager.Result.Success)
				{
					if (onSuccess != null)
						onSuccess();
				} else if (onFail != null)
				{
					onFail(FailReason(result));
				}
			};
			Action join = delegate
			{
				if (address == null)
					NetworkManager.instance.JoinOrCreateRoom(_prefferedServerIndex, _roomName, -1, true, null, null, onFinished);
				else
					NetworkManager.instance.JoinOrCreateRoom(address, port, _roomName, -1, true, null, null, _prefferedServerIndex, onFinished);
			};

			if (needWaitForAnswer)
				RestApiClient.MonoBehaviour.StartCoroutine(WaitForAnswers(() => NetworkManager.instance.Disconnect(join)));
			else
				NetworkManager.instance.Disconnect(join);
		}

		private IEnumerator WaitForAnswers(Action then)
		{
			while (_requests.Values.Any(request => request.isSended))
				yield return null;
			then();
		}

		private static PeerTaskFailReason FailReason(NetworkManager.Result result)
		{
			switch (result)
			{
				case NetworkManager.Result.Busy:
					return PeerTaskFailReason.Busy;
				case NetworkManager.Result.Banned:
					return PeerTaskFailReason.Banned;
				default:
					return PeerTaskFailReason.Unknown;
			}
		}
	}
}
