using System;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The icon and name color of each league, found by the league's name (case ignored).
	/// </summary>
	[CreateAssetMenu(menuName = "Leagues/League Icon Collection", fileName = "League Icons")]
	public class LeagueIconCollection : ScriptableObject
	{
		[Serializable]
		public class Entry
		{
			public string League;
			public Sprite Icon;
			public Color Color = Color.white;
		}

		[SerializeField] private Entry[] _entries = new Entry[0];

		/// <summary>
		/// White for a league the collection doesn't know.
		/// </summary>
		public Color GetColor(string league)
		{
			Entry entry = Find(league);
			return entry != null ? entry.Color : Color.white;
		}

		/// <summary>
		/// Null for a league the collection doesn't know.
		/// </summary>
		public Sprite GetIcon(string league)
		{
			Entry entry = Find(league);
			return entry != null ? entry.Icon : null;
		}

		private Entry Find(string league)
		{
			return Array.Find(_entries, x => string.Equals(x.League, league, StringComparison.OrdinalIgnoreCase));
		}
	}
}
