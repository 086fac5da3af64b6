using System;

namespace Game.LOD
{
	/// <summary>
	/// One level of a quality category: its key and its place in the category's order.
	/// </summary>
	[Serializable]
	public abstract class QualityProperties
	{
		/// <summary>
		/// The level's key, as GetSetting and Apply find it (e.g. "Low", "High").
		/// </summary>
		public string Level;

		/// <summary>
		/// The level's place in the order; the automatic steps move it by one.
		/// </summary>
		public int QualityIndex;
	}
}
