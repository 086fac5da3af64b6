// Stands in for ExitGames.Client.Photon.TrafficStats: a peer's counts of one direction's packets, commands and bytes.
using System.Collections;
using System.Text;

namespace ExitGames.Client.Photon
{
	public class TrafficStats
	{
		/// <summary>
		/// Bytes of a packet's header (the stand-in sends one command per packet).
		/// </summary>
		private const int PackageHeaderSize = 12;

		public int TotalPacketCount { get; private set; }

		public int TotalCommandCount { get; private set; }

		public int TotalPacketBytes { get; private set; }

		/// <summary>
		/// One packet with one command carrying the parameters; its size is what Photon's protocol
		/// would take for them (a type byte per value, lengths before strings, arrays and tables).
		/// </summary>
		internal void Count(IDictionary parameters)
		{
			TotalPacketCount++;
			TotalCommandCount++;
			TotalPacketBytes += PackageHeaderSize + SizeOf(parameters);
		}

		private static int SizeOf(object value)
		{
			if (value == null || value is bool || value is byte)
				return 2;
			if (value is short)
				return 3;
			if (value is int || value is float)
				return 5;
			if (value is long || value is double)
				return 9;
			var text = value as string;
			if (text != null)
				return 3 + Encoding.UTF8.GetByteCount(text);
			var bytes = value as byte[];
			if (bytes != null)
				return 5 + bytes.Length;
			var table = value as IDictionary;
			if (table != null)
			{
				var size = 3;
				foreach (DictionaryEntry entry in table)
					size += SizeOf(entry.Key) + SizeOf(entry.Value);
				return size;
			}
			var list = value as IEnumerable;
			if (list != null)
			{
				var size = 3;
				foreach (var item in list)
					size += SizeOf(item);
				return size;
			}
			return 9;
		}
	}
}
