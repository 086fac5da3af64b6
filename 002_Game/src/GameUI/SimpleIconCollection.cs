using System;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// Sprites found by key (case ignored), with a default for keys it doesn't know.
	/// </summary>
	[CreateAssetMenu(menuName = "UI/Simple Icon Collection", fileName = "Icons")]
	public class SimpleIconCollection : ScriptableObject
	{
		[Serializable]
		public class Entry
		{
			public string Key;
			public Sprite Sprite;
		}

		[SerializeField] private Entry[] _entries = new Entry[0];
		[SerializeField] private Sprite _default;

		public Sprite GetSpriteOrDefault(string key)
		{
			var entry = Array.Find(_entries, x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
			return entry != null ? entry.Sprite : _default;
		}
	}
}
