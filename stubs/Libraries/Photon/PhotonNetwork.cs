// Stands in for PUN's PhotonNetwork: the static front of the in-process Photon cloud (connection, room, local player, events).
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
	/// <summary>
	/// Gets events raised with a code under 200: code, content and sender id.
	/// </summary>
	public delegate void EventCallback(byte eventCode, object content, int senderId);

	/// <summary>
	/// The one player of this client; it keeps its properties across connections.
	/// </summary>
	public static readonly PhotonPlayer player = new PhotonPlayer(true, -1, string.Empty);

	/// <summary>
	/// The peer everything here goes through. The host may put in one with its own listener, which
	/// then gets every callback after PUN has handled it.
	/// </summary>
	public static NetworkingPeer networkingPeer = new NetworkingPeer(null, string.Empty, ConnectionProtocol.Udp);

	public static EventCallback OnEventCall;

	private static PhotonHandler _handler;

	public static Room room
	{
		get { return networkingPeer.CurrentRoom; }
	}

	/// <summary>
	/// Alone in its room, the local player is the master client; null outside a room.
	/// </summary>
	public static PhotonPlayer masterClient
	{
		get { return room != null ? player : null; }
	}

	public static bool isMasterClient
	{
		get { return masterClient == player; }
	}

	public static PhotonPlayer[] playerList
	{
		get { return room != null ? new[] { player } : new PhotonPlayer[0]; }
	}

	public static bool connected
	{
		get { return networkingPeer.PeerState == PeerStateValue.Connected; }
	}

	/// <summary>
	/// Connected and able to call operations: on the master or in a room.
	/// </summary>
	public static bool connectedAndReady
	{
		get
		{
			return connected && (connectionStateDetailed == PeerState.ConnectedToMaster || connectionStateDetailed == PeerState.Joined);
		}
	}

	public static PeerState connectionStateDetailed
	{
		get { return networkingPeer.State; }
	}

	public static string ServerAddress
	{
		get { return networkingPeer.ServerAddress; }
	}

	/// <summary>
	/// Server time in seconds.
	/// </summary>
	public static double time
	{
		get { return (uint)networkingPeer.ServerTimeInMilliSeconds / 1000.0; }
	}

	/// <summary>
	/// Outside a room, only stored locally.
	/// </summary>
	public static void SetPlayerCustomProperties(Hashtable customProperties)
	{
		player.SetCustomProperties(customProperties);
	}

	/// <summary>
	/// False unless disconnected. The game's listener gets StatusCode.Connect, then the
	/// Authenticate response (NetworkingPeer.AuthenticateOperationCode), on later frames.
	/// </summary>
	public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion)
	{
		if (networkingPeer.PeerState != PeerStateValue.Disconnected)
		{
			Debug.LogWarning("ConnectToMaster() failed. Can only connect while in state 'Disconnected'. Current state: " + networkingPeer.PeerState);
			return false;
		}
		EnsureHandler();
		return networkingPeer.ConnectToMaster(masterServerAddress + ":" + port, appID);
	}

	/// <summary>
	/// OnJoinedRoom and the JoinGame response follow on a later frame.
	/// </summary>
	public static bool JoinOrCreateRoom(string roomName)
	{
		return networkingPeer.JoinOrCreateRoom(roomName);
	}

	/// <summary>
	/// Leaves the room (OnLeftRoom) and the server on a later frame.
	/// </summary>
	public static void Disconnect()
	{
		networkingPeer.Disconnect();
	}

	/// <summary>
	/// The object whose Update services networkingPeer each frame, as PUN's PhotonMono does.
	/// </summary>
	private static void EnsureHandler()
	{
		if (_handler)
			return;
		var go = new GameObject("PhotonMono");
		Object.DontDestroyOnLoad(go);
		_handler = go.AddComponent<PhotonHandler>();
	}
}
