// Stands in for PUN's PeerState: the detailed connection state of PhotonNetwork (connectionStateDetailed).
public enum PeerState
{
	PeerCreated,
	ConnectingToMasterserver,
	ConnectedToMaster,
	Joining,
	Joined,
	Disconnecting,
	Disconnected,
}
