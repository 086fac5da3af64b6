using System;
using System.Collections.Generic;
using UnityEngine;

namespace MVCS.Definitions
{
	/// <summary>
	/// The buff shop's duration ranges, one per "mode_filter" id, loaded from Resources.
	/// </summary>
	public class BuffDurationRangesDefinition : ScriptableObject
	{
		private const string Path = "Definitions/BuffDurationRangesDefinition";

		[SerializeField] private List<BuffDurationRange> _ranges = new List<BuffDurationRange>();

		/// <summary>
		/// The asset from Resources; without one, a definition with no ranges.
		/// </summary>
		public static BuffDurationRangesDefinition Create()
		{
			var loaded = Resources.Load<BuffDurationRangesDefinition>(Path);
			return loaded != null ? loaded : CreateInstance<BuffDurationRangesDefinition>();
		}

		/// <summary>
		/// The range with the id; an unknown id gives a range holding every duration.
		/// </summary>
		public BuffDurationRange GetRangeById(string id)
		{
			foreach (var range in _ranges)
			{
				if (range.Id == id)
					return range;
			}
			return BuffDurationRange.Any;
		}
	}

	/// <summary>
	/// Buff durations in seconds from Min to Max, both included.
	/// </summary>
	[Serializable]
	public class BuffDurationRange
	{
		public static readonly BuffDurationRange Any = new BuffDurationRange { Min = long.MinValue, Max = long.MaxValue };

		public string Id;
		public long Min;
		public long Max;

		public bool Contains(long seconds)
		{
			return seconds >= Min && seconds <= Max;
		}
	}
}
