using ExitGames.Client.Photon;

namespace Game.Network
{
	/// <summary>
	/// Connection checks on a Photon peer.
	/// </summary>
	public static class PeerUtils
	{
		/// <summary>
		/// A live connection keeps measuring its round trip: true when the figures changed since
		/// the ones in stat, which then take the new ones.
		/// </summary>
		public static bool CheckConnectionIsInProgress(PhotonPeer peer, ref PeerStat stat)
		{
			bool changed = peer.RoundTripTime != stat.RoundTripTime || peer.RoundTripTimeVariance != stat.RoundTripTimeVariance;
			stat.RoundTripTime = peer.RoundTripTime;
			stat.RoundTripTimeVariance = peer.RoundTripTimeVariance;
			return changed;
		}
	}
}
