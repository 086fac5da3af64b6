using System;

namespace Game.LOD
{
	/// <summary>
	/// The bounds of the rendered-preview cache: at MaxCacheSize files it is pruned to MinCacheSize.
	/// </summary>
	[Serializable]
	public class ImageCacheProperties : QualityProperties
	{
		public int MaxCacheSize = 100;

		public int MinCacheSize = 80;
	}
}
