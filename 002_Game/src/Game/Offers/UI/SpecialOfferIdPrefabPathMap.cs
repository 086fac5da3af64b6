using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Offers.UI
{
	/// <summary>
	/// The special offer popup's prefab for each banner id (a data asset under Resources).
	/// </summary>
	public class SpecialOfferIdPrefabPathMap : ScriptableObject
	{
		[Serializable]
		public class Entry
		{
			public string Id;
			public string PrefabPath;
		}

		[SerializeField] private List<Entry> _entries = new List<Entry>();

		/// <summary>
		/// A new popup made from the id's prefab; null when the id has no entry or its prefab no
		/// popup.
		/// </summary>
		public SpecialOfferPopup GetInstanceById(string id)
		{
			var entry = _entries.Find(x => x.Id == id);
			if (entry == null)
			{
				return null;
			}
			var prefab = Resources.Load<GameObject>(entry.PrefabPath);
			return prefab != null ? UIUtils.InstantinateElement<SpecialOfferPopup>(entry.PrefabPath) : null;
		}
	}
}
