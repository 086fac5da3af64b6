using System;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The localization keys of each equipment tag, found by the tag's id.
	/// </summary>
	[CreateAssetMenu(menuName = "Equipment/Item Tags Config", fileName = "ItemTagsConfig")]
	public class ItemTagsConfig : ScriptableObject
	{
		[Serializable]
		public class TagInfo
		{
			public string Id;
			public string TitleLoc;
			public string DescriptionLoc;
		}

		[SerializeField] private TagInfo[] _tags = new TagInfo[0];

		/// <summary>
		/// A tag the config doesn't list gets keys made from its id ("id" and "id_desc").
		/// </summary>
		public TagInfo GetTagById(string id)
		{
			var info = Array.Find(_tags, x => x.Id == id);
			return info ?? new TagInfo { Id = id, TitleLoc = id, DescriptionLoc = id + "_desc" };
		}
	}
}
