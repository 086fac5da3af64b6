/*
 * Supplies the battle Photon peer as the peer the base statistic-gathering service reads.
 */
using ExitGames.Client.Photon;

namespace Game.Core.NetworkSatistic
{
	public class BattleNetworkStatisticGatheringService : NetworkStatisticGatheringService
	{
		protected override PhotonPeer Peer { get { return PhotonNetwork.networkingPeer; } }
	}
}
