// Stands in for the enums of ExitGames.Client.Photon (Photon3Unity3D): connection status, peer state, log level, protocol.
namespace ExitGames.Client.Photon
{
	/// <summary>
	/// What IPhotonPeerListener.OnStatusChanged reports.
	/// </summary>
	public enum StatusCode
	{
		Connect = 1024,
		Disconnect = 1025,
	}

	public enum PeerStateValue : byte
	{
		Disconnected = 0,
		Connecting = 1,
		Connected = 3,
		Disconnecting = 4,
	}

	/// <summary>
	/// Level of a message passed to IPhotonPeerListener.DebugReturn.
	/// </summary>
	public enum DebugLevel : byte
	{
		ERROR = 1,
	}

	public enum ConnectionProtocol : byte
	{
		Udp = 0,
	}
}
