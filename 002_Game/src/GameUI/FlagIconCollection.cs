using System;
using strange.extensions.signal.impl;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The countries a clan or player may pick, with their flags. OnSelected sends the Name of the
	/// country picked in a list built from GetIconList.
	/// </summary>
	[CreateAssetMenu(menuName = "Clans/Flag Icon Collection", fileName = "Flag Icons")]
	public class FlagIconCollection : ScriptableObject
	{
		[SerializeField] private FlagIconInfo[] _icons = new FlagIconInfo[0];

		/// <summary>
		/// The country shown when none (or an unknown one) is set; the first entry when empty.
		/// </summary>
		[SerializeField] private string _defaultName;

		public readonly Signal<string> OnSelected = new Signal<string>();

		public FlagIconInfo[] GetIconList
		{
			get
			{
				foreach (FlagIconInfo info in _icons)
				{
					info.OnSelected = OnSelected.Dispatch;
				}
				return _icons;
			}
		}

		/// <summary>
		/// The country with this Name, else the default one; null only for an empty collection.
		/// </summary>
		public FlagIconInfo GetIconInfo(string name)
		{
			FlagIconInfo info = Find(name) ?? Find(_defaultName);
			return info ?? (_icons.Length > 0 ? _icons[0] : null);
		}

		public Sprite GetSpriteOrDefault(string name)
		{
			FlagIconInfo info = GetIconInfo(name);
			return info != null ? info.Sprite : null;
		}

		private FlagIconInfo Find(string name)
		{
			return string.IsNullOrEmpty(name) ? null : Array.Find(_icons, x => x.Name == name);
		}
	}
}
