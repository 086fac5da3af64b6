// Stands in for ExitGames.Client.Photon.Hashtable: Photon's property table (a missing key reads as null, entries enumerate as DictionaryEntry).
using System.Collections;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		/// <summary>
		/// Reading a key that is not there gives null instead of throwing.
		/// </summary>
		public new object this[object key]
		{
			get
			{
				object value;
				return TryGetValue(key, out value) ? value : null;
			}
			set { base[key] = value; }
		}

		public new IEnumerator<DictionaryEntry> GetEnumerator()
		{
			foreach (var entry in (Dictionary<object, object>)this)
				yield return new DictionaryEntry(entry.Key, entry.Value);
		}
	}
}
