using System;
using System.Collections.Generic;
using Game.Mutator;

namespace Game.LOD
{
	/// <summary>
	/// The quality data as the embedded file and the downloaded cache hold it (XML): the
	/// categories with their levels and the frame-rate band.
	/// </summary>
	[Serializable]
	public class QualitiesData : IPublicQualitiesData
	{
		/// <summary>
		/// The layout's version; a cache is used only while it matches the embedded one.
		/// </summary>
		public int FormatVersion { get; set; }

		public float MinFps { get; set; }

		public float MaxFps { get; set; }

		public float QualitySwitchCooldown { get; set; }

		public List<SerializableQuality> Settings { get; set; }

		public ClientProps ClientProps { get; set; }

		public QualitiesData()
		{
			Settings = new List<SerializableQuality>();
		}
	}
}
