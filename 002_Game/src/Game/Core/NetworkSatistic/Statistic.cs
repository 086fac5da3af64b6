namespace Game.Core.NetworkSatistic
{
	/// <summary>
	/// A connection's figures at one sample: ping, messages, packets and bytes in each direction,
	/// those of the last second and the most a second has carried.
	/// </summary>
	public struct Statistic
	{
		public enum Unit
		{
			KB,
			MB,
			GB
		}

		public int Ping;
		public int IncomingMessageCount;
		public int OutgoingMessageCount;
		public ulong IncomingTraffic;
		public ulong OutgoingTraffic;
		public ulong IncomingTrafficPerSecong;
		public ulong OutgoingTrafficPerSecong;
		public ulong MaxIncomingTrafficPerSecong;
		public ulong MaxOutgoingTrafficPerSecong;
		public int IncomingPacketsCount;
		public int OutgoingPacketsCount;
		public int IncomingPacketsPerSecond;
		public int OutgoingPacketsPerSecond;

		/// <summary>
		/// Bytes in KB, MB or GB, as Math.Rescale gives them.
		/// </summary>
		public static double Rescale(ulong sizeInBytes, out Unit unit)
		{
			NetworkSatistic.Unit rescaled;
			var value = Math.Rescale(sizeInBytes, out rescaled);
			unit = (Unit)(int)rescaled;
			return value;
		}
	}
}
