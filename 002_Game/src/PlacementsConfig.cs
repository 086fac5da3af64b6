using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ads network's placement id of each place in the game that shows a rewarded video
/// (Resources/Ads/PlacementsConfig); a place without its own id may show under the default one.
/// </summary>
public class PlacementsConfig : ScriptableObject
{
	public const string ResourcePath = "Ads/PlacementsConfig";

	/// <summary>
	/// Shown without a placement id (the network's default rewarded-video placement).
	/// </summary>
	public const string DefaultPlacement = "NoPlacement";

	[Serializable]
	public class Entry
	{
		public VideoAdInGame Placement;
		public string PlacementId;
	}

	[SerializeField]
	private List<Entry> _entries = new List<Entry>();

	/// <summary>
	/// The config in Resources, or an empty one (every place under the default placement).
	/// </summary>
	public static PlacementsConfig Load()
	{
		var config = Resources.Load<PlacementsConfig>(ResourcePath);
		return config != null ? config : CreateInstance<PlacementsConfig>();
	}

	/// <summary>
	/// The place's own id; without one, the default placement when useDefault, else null (the
	/// place shows no ads). None is no place and has no id.
	/// </summary>
	public string GetPlacementId(VideoAdInGame placement, bool useDefault)
	{
		if (placement == VideoAdInGame.None)
		{
			return null;
		}
		var entry = _entries.Find(e => e.Placement == placement);
		if (entry != null)
		{
			return entry.PlacementId;
		}
		return useDefault ? DefaultPlacement : null;
	}
}
