using System;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// One country of the flag list: its id (Name), short and full names and flag. IsSelected and
	/// OnSelected are set at run time by the country lists.
	/// </summary>
	[Serializable]
	public class FlagIconInfo
	{
		public string Name;
		public string ShortName;
		public string CountryName;
		public Sprite Sprite;

		[NonSerialized] public bool IsSelected;

		/// <summary>
		/// Called with Name when the player picks this country.
		/// </summary>
		[NonSerialized] public Action<string> OnSelected;
	}
}
