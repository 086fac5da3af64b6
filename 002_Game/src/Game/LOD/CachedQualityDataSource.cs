using System.IO;
using UnityEngine;

namespace Game.LOD
{
	/// <summary>
	/// The quality data last downloaded from the server, kept in a file under the persistent data path.
	/// </summary>
	public class CachedQualityDataSource : QualityDataSourceBase
	{
		private static string CacheFile
		{
			get { return Path.Combine(Application.persistentDataPath, "QualitiesData.xml"); }
		}

		protected override string ReadContents()
		{
			return File.Exists(CacheFile) ? File.ReadAllText(CacheFile) : null;
		}

		/// <summary>
		/// Keeps downloaded contents as the cache.
		/// </summary>
		public void SaveNew(string contents)
		{
			File.WriteAllText(CacheFile, contents);
		}

		/// <summary>
		/// Deletes the cache, if there is one.
		/// </summary>
		public void Clear()
		{
			if (File.Exists(CacheFile))
			{
				File.Delete(CacheFile);
			}
		}
	}
}
