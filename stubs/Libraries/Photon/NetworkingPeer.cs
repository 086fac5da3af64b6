// Stands in for PUN's NetworkingPeer: the peer behind PhotonNetwork (connect to master, authenticate, rooms, PUN callbacks by name), handing every callback on to the game's listener too.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

public class NetworkingPeer : PhotonPeer, IPhotonPeerListener
{
	/// <summary>
	/// The operation the master answers after connecting; its success means ConnectedToMaster.
	/// </summary>
	public const byte AuthenticateOperationCode = 230;
	public const byte JoinGameOperationCode = 226;
	/// <summary>
	/// Keys of an event's content and sender id, as PhotonNetwork.OnEventCall gets them.
	/// </summary>
	public const byte DataKey = 245;
	public const byte ActorNrKey = 254;
	private const byte RoomNameKey = 255;
	/// <summary>
	/// Codes from here on are Photon's own events; below it they go to PhotonNetwork.OnEventCall.
	/// </summary>
	private const byte FirstPhotonEventCode = 200;

	private readonly IPhotonPeerListener _listener;

	public NetworkingPeer(IPhotonPeerListener listener, string playername, ConnectionProtocol connectionProtocol)
		: base(null, connectionProtocol)
	{
		Listener = this;
		_listener = listener;
		State = global::PeerState.PeerCreated;
		if (!string.IsNullOrEmpty(playername))
			PhotonNetwork.player.name = playername;
	}

	/// <summary>
	/// PUN's detailed state (PhotonNetwork.connectionStateDetailed).
	/// </summary>
	public PeerState State { get; private set; }

	public Room CurrentRoom { get; private set; }

	public bool ConnectToMaster(string serverAddress, string applicationName)
	{
		if (!Connect(serverAddress, applicationName))
			return false;
		State = global::PeerState.ConnectingToMasterserver;
		return true;
	}

	/// <summary>
	/// Only from the master; OnJoinedRoom follows once the game server answers.
	/// </summary>
	public bool JoinOrCreateRoom(string roomName)
	{
		if (State != global::PeerState.ConnectedToMaster)
		{
			((IPhotonPeerListener)this).DebugReturn(DebugLevel.ERROR, "JoinOrCreateRoom failed. Client is not on Master Server or not yet ready to call operations. State: " + State);
			return false;
		}
		State = global::PeerState.Joining;
		SendOperation(JoinGameOperationCode, new Dictionary<byte, object> { { RoomNameKey, roomName } });
		return true;
	}

	public override void Disconnect()
	{
		if (PeerState == PeerStateValue.Disconnected || PeerState == PeerStateValue.Disconnecting)
			return;
		State = global::PeerState.Disconnecting;
		base.Disconnect();
	}

	/// <summary>
	/// The master and game servers answer PUN's own operations; custom ones go to PhotonCloud.
	/// </summary>
	protected override OperationResponse Answer(byte operationCode, Dictionary<byte, object> parameters)
	{
		if (operationCode == AuthenticateOperationCode || operationCode == JoinGameOperationCode)
			return new OperationResponse { OperationCode = operationCode, ReturnCode = ErrorCode.OK, Parameters = parameters };
		return base.Answer(operationCode, parameters);
	}

	void IPhotonPeerListener.DebugReturn(DebugLevel level, string message)
	{
		if (_listener != null)
			_listener.DebugReturn(level, message);
		else
			Debug.LogError(message);
	}

	void IPhotonPeerListener.OnStatusChanged(StatusCode statusCode)
	{
		switch (statusCode)
		{
			case StatusCode.Connect:
				if (State == global::PeerState.ConnectingToMasterserver)
					SendOperation(AuthenticateOperationCode, new Dictionary<byte, object>());
				break;
			case StatusCode.Disconnect:
				State = global::PeerState.Disconnected;
				if (CurrentRoom != null)
				{
					CurrentRoom = null;
					PhotonNetwork.player.ID = -1;
					EngineLoop.Broadcast("OnLeftRoom");
				}
				break;
		}
		if (_listener != null)
			_listener.OnStatusChanged(statusCode);
	}

	void IPhotonPeerListener.OnOperationResponse(OperationResponse operationResponse)
	{
		if (operationResponse.ReturnCode == ErrorCode.OK)
		{
			switch (operationResponse.OperationCode)
			{
				case AuthenticateOperationCode:
					State = global::PeerState.ConnectedToMaster;
					break;
				case JoinGameOperationCode:
					CurrentRoom = new Room((string)operationResponse[RoomNameKey]);
					PhotonNetwork.player.ID = 1;
					State = global::PeerState.Joined;
					EngineLoop.Broadcast("OnJoinedRoom");
					break;
			}
		}
		if (_listener != null)
			_listener.OnOperationResponse(operationResponse);
	}

	void IPhotonPeerListener.OnEvent(EventData eventData)
	{
		if (eventData.Code < FirstPhotonEventCode && PhotonNetwork.OnEventCall != null)
		{
			object sender = eventData[ActorNrKey];
			PhotonNetwork.OnEventCall(eventData.Code, eventData[DataKey], sender is int ? (int)sender : -1);
		}
		if (_listener != null)
			_listener.OnEvent(eventData);
	}
}
