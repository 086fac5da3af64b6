using System;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Game.Network
{
	/// <summary>
	/// The one Photon connection of the game: joins a room on a master server (connect, authenticate,
	/// join) one request at a time and hands every operation response on to OnOperationResponseEvent.
	/// </summary>
	public class NetworkManager : MonoBehaviour, IPhotonPeerListener
	{
		public enum State
		{
			Idle,
			Disconnecting,
			Connecting,
			Joining,
		}

		public enum Result
		{
			Success,
			Fail,
			Busy,
			Banned,
		}

		public static NetworkManager instance { get; private set; }

		/// <summary>
		/// Every operation response of the connection, whoever sent the operation.
		/// </summary>
		public static event Action<OperationResponse> OnOperationResponseEvent;

		/// <summary>
		/// The outcome of each join, after its own callback.
		/// </summary>
		public event Action<Result> OperationFinishedEvent;

		/// <summary>
		/// Master server addresses ("host:port"); an index of -1 means the preferred one, or the first.
		/// </summary>
		public string[] masterServers = new string[0];
		public string appId;
		public string gameVersion;
		public string platform;
		public int preferredServerIndex = -1;

		private string _address;
		private int _port;
		private string _roomName;
		private Action<Result> _onJoined;
		private Action _onDisconnected;

		public State state { get; private set; }

		public int currentServerIndex { get; private set; }

		/// <summary>
		/// Makes this the instance and puts it behind PhotonNetwork, so it hears the connection.
		/// </summary>
		public void Init()
		{
			instance = this;
			currentServerIndex = -1;
			DontDestroyOnLoad(gameObject);
			PhotonNetwork.networkingPeer = new NetworkingPeer(this, string.Empty, ConnectionProtocol.Udp);
		}

		public void JoinOrCreateRoom(int serverIndex, string roomName, int maxPlayers, bool isVisible, Hashtable roomProperties, string[] lobbyProperties, Action<Result> onFinished)
		{
			if (serverIndex < 0)
				serverIndex = preferredServerIndex >= 0 ? preferredServerIndex : 0;
			if (serverIndex >= masterServers.Length)
			{
				Finish(onFinished, Result.Fail);
				return;
			}
			string[] address = masterServers[serverIndex].Split(':');
			currentServerIndex = serverIndex;
			JoinOrCreateRoom(address[0], int.Parse(address[1]), roomName, onFinished);
		}

		/// <summary>
		/// Joins on the master server of that host (its port from masterServers); a host not among
		/// them fails. actorNr, the player's number in a room it comes back to, is not passed on:
		/// this connection's join takes none.
		/// </summary>
		public void JoinOrCreateRoom(string address, string roomName, int maxPlayers, bool isVisible, Hashtable roomProperties, string[] lobbyProperties, int actorNr, Action<Result> onFinished)
		{
			for (int i = 0; i < masterServers.Length; i++)
			{
				string host;
				int port;
				if (TryParseAddress(masterServers[i], out host, out port) && host == address)
				{
					currentServerIndex = i;
					JoinOrCreateRoom(host, port, roomName, onFinished);
					return;
				}
			}
			Finish(onFinished, Result.Fail);
		}

		/// <summary>
		/// Splits "host:port"; false when the port is missing or not a number.
		/// </summary>
		public static bool TryParseAddress(string address, out string host, out int port)
		{
			host = null;
			port = 0;
			int colon = address == null ? -1 : address.LastIndexOf(':');
			if (colon <= 0 || !int.TryParse(address.Substring(colon + 1), out port))
				return false;
			host = address.Substring(0, colon);
			return true;
		}

		public void JoinOrCreateRoom(string address, int port, string roomName, int maxPlayers, bool isVisible, Hashtable roomProperties, string[] lobbyProperties, int serverIndex, Action<Result> onFinished)
		{
			currentServerIndex = serverIndex;
			JoinOrCreateRoom(address, port, roomName, onFinished);
		}

		/// <summary>
		/// Only one join runs at a time: a second one while busy fails at once. Being in another room
		/// or on another server disconnects first.
		/// </summary>
		private void JoinOrCreateRoom(string address, int port, string roomName, Action<Result> onFinished)
		{
			if (state != State.Idle)
			{
				Finish(onFinished, Result.Fail);
				return;
			}
			string fullAddress = address + ":" + port;
			if (PhotonNetwork.connectionStateDetailed == PeerState.Joined && PhotonNetwork.ServerAddress == fullAddress &&
				PhotonNetwork.room != null && PhotonNetwork.room.name == roomName)
			{
				Finish(onFinished, Result.Success);
				return;
			}
			_address = address;
			_port = port;
			_roomName = roomName;
			_onJoined = onFinished;
			if (PhotonNetwork.networkingPeer.PeerState != PeerStateValue.Disconnected)
			{
				state = State.Disconnecting;
				PhotonNetwork.Disconnect();
			} else
			{
				Connect();
			}
		}

		/// <summary>
		/// Leaves the server; the callback runs once disconnected. A join in progress fails.
		/// </summary>
		public void Disconnect(Action onDisconnected)
		{
			FailJoin();
			if (PhotonNetwork.networkingPeer.PeerState == PeerStateValue.Disconnected)
			{
				if (onDisconnected != null)
					onDisconnected();
				return;
			}
			_onDisconnected = onDisconnected;
			state = State.Disconnecting;
			PhotonNetwork.Disconnect();
		}

		private void Connect()
		{
			state = State.Connecting;
			if (!PhotonNetwork.ConnectToMaster(_address, _port, appId, gameVersion))
				FailJoin();
		}

		private void FailJoin()
		{
			if (_onJoined != null)
				FinishJoin(Result.Fail);
		}

		private void FinishJoin(Result result)
		{
			Action<Result> onJoined = _onJoined;
			_onJoined = null;
			state = State.Idle;
			Finish(onJoined, result);
		}

		private void Finish(Action<Result> onFinished, Result result)
		{
			if (onFinished != null)
				onFinished(result);
			if (OperationFinishedEvent != null)
				OperationFinishedEvent(result);
		}

		/// <summary>
		/// The server's own codes for a refused join.
		/// </summary>
		private static Result ResultOf(short returnCode)
		{
			switch ((PeerOperationResponceCustomCodes)returnCode)
			{
				case PeerOperationResponceCustomCodes.Ok:
					return Result.Success;
				case PeerOperationResponceCustomCodes.Busy:
					return Result.Busy;
				case PeerOperationResponceCustomCodes.Banned:
					return Result.Banned;
				default:
					return Result.Fail;
			}
		}

		public void DebugReturn(DebugLevel level, string message)
		{
			Debug.Log(message);
		}

		public void OnOperationResponse(OperationResponse operationResponse)
		{
			if (state == State.Connecting && operationResponse.OperationCode == OperationCode.Authenticate)
			{
				if (operationResponse.ReturnCode != ErrorCode.OK || !PhotonNetwork.JoinOrCreateRoom(_roomName))
				{
					// The server is left before the refusal is reported, so the callback may join again.
					Result result = ResultOf(operationResponse.ReturnCode);
					Action<Result> onJoined = _onJoined;
					_onJoined = null;
					Disconnect(null);
					Finish(onJoined, result == Result.Success ? Result.Fail : result);
				} else
				{
					state = State.Joining;
				}
			} else if (state == State.Joining && operationResponse.OperationCode == NetworkingPeer.JoinGameOperationCode)
			{
				FinishJoin(ResultOf(operationResponse.ReturnCode));
			}

			if (OnOperationResponseEvent != null)
				OnOperationResponseEvent(operationResponse);
		}

		public void OnStatusChanged(StatusCode statusCode)
		{
			if (statusCode != StatusCode.Disconnect)
				return;
			if (state == State.Disconnecting && _onJoined != null)
			{
				Connect();
				return;
			}
			Action onDisconnected = _onDisconnected;
			_onDisconnected = null;
			// A drop nobody asked for, out of the hangar client's room: its connection is lost.
			bool hangarLost = state == State.Idle && onDisconnected == null && Game.Core.ApplicationContext.HangarClient != null
				&& Game.Core.ApplicationContext.HangarClient.IsHangarRoom(_roomName);
			FailJoin();
			state = State.Idle;
			if (onDisconnected != null)
				onDisconnected();
			if (hangarLost)
				Game.Mail.MailMessenger.AddMessageToInbox(new Game.Core.HangarClientConnectionLost());
		}

		/// <summary>
		/// Events reach the game through PhotonNetwork.OnEventCall; none is handled here.
		/// </summary>
		public void OnEvent(EventData eventData)
		{
		}
	}
}
