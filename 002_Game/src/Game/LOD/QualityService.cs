using Game.Core;

namespace Game.LOD
{
	/// <summary>
	/// Holds the quality data (embedded or downloaded) and answers which level of each category
	/// is in force.
	/// </summary>
	public class QualityService : Service
	{
		private readonly QualitySourcesContainer _sources = new QualitySourcesContainer();

		public override void Begin()
		{
			_sources.SetupInitialSource();
		}

		/// <summary>
		/// The level in force of the category whose levels are T; T's defaults when the data has
		/// no such category.
		/// </summary>
		public T GetQualityProperties<T>() where T : QualityProperties, new()
		{
			foreach (SerializableQuality quality in _sources.Data.Settings)
			{
				if (quality.settings.Count == 0)
				{
					continue;
				}

				T properties = quality.GetCurrentSetting() as T;
				if (properties != null)
				{
					return properties;
				}
			}

			return new T();
		}
	}
}
