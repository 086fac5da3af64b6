using UnityEngine;

namespace Game.LOD
{
	/// <summary>
	/// The quality data shipped with the client, in Resources.
	/// </summary>
	public class EmbeddedQualityDataSource : QualityDataSourceBase
	{
		public const string ResourcePath = "QualitiesData";

		protected override string ReadContents()
		{
			TextAsset asset = Resources.Load<TextAsset>(ResourcePath);
			return asset != null ? asset.text : null;
		}
	}
}
