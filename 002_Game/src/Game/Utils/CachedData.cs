using System.IO;
using System.Text;
using UnityEngine;

namespace Game.Utils
{
	/// <summary>
	/// Data kept on disk between runs under a key, with the version it was saved as. A missing or
	/// unreadable entry reads as null.
	/// </summary>
	public static class CachedData
	{
		private static string Folder
		{
			get { return Path.Combine(Application.persistentDataPath, "CachedData"); }
		}

		public static string GetVersion(string key)
		{
			byte[] version = Read(VersionFile(key));
			return version != null ? Encoding.UTF8.GetString(version) : null;
		}

		public static byte[] LoadBytes(string key)
		{
			return Read(DataFile(key));
		}

		/// <summary>
		/// The version is written last, so an entry cut short by a failure has no version.
		/// </summary>
		public static void Save(string key, string version, byte[] bytes)
		{
			try
			{
				Directory.CreateDirectory(Folder);
				File.Delete(VersionFile(key));
				File.WriteAllBytes(DataFile(key), bytes);
				File.WriteAllText(VersionFile(key), version);
			} catch (IOException e)
			{
				Debug.LogWarning("CachedData: can't save " + key + ": " + e.Message);
			}
		}

		public static void Clear(string key)
		{
			try
			{
				if (Directory.Exists(Folder))
				{
					File.Delete(VersionFile(key));
					File.Delete(DataFile(key));
				}
			} catch (IOException e)
			{
				Debug.LogWarning("CachedData: can't clear " + key + ": " + e.Message);
			}
		}

		private static byte[] Read(string file)
		{
			try
			{
				return File.Exists(file) ? File.ReadAllBytes(file) : null;
			} catch (IOException)
			{
				return null;
			}
		}

		private static string DataFile(string key)
		{
			return Path.Combine(Folder, key + ".bytes");
		}

		private static string VersionFile(string key)
		{
			return Path.Combine(Folder, key + ".version");
		}
	}
}
