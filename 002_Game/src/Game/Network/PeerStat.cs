namespace Game.Network
{
	/// <summary>
	/// A peer's round-trip figures as last seen (PeerUtils.CheckConnectionIsInProgress).
	/// </summary>
	public struct PeerStat
	{
		public int RoundTripTime;
		public int RoundTripTimeVariance;
	}
}
