// Stands in for ExitGames.Client.Photon.EventData: an event the server pushes to a peer.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

		/// <summary>
		/// The parameter under this code, or null.
		/// </summary>
		public object this[byte key]
		{
			get
			{
				object value;
				return Parameters.TryGetValue(key, out value) ? value : null;
			}
			set { Parameters[key] = value; }
		}
	}
}
