// Stands in for Unity's PlayerPrefs: typed values by key, read lazily from a file under Application.persistentDataPath and written by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		private static readonly object Sync = new object();
		private static Dictionary<string, object> _values;
		private static string _loadedFrom;

		/// <summary>The values, loaded from the file of the current persistentDataPath on first use (or when that path changed).</summary>
		private static Dictionary<string, object> Values
		{
			// Unsaved values are dropped whenever persistentDataPath changes, because the
			// dictionary is then reloaded from the file under the new path; Unity does not keep
			// its prefs under persistentDataPath.
			get
			{
				var path = Path.Combine(Application.persistentDataPath, FileName);
				if (_values == null || _loadedFrom != path)
				{
					_values = Load(path);
					_loadedFrom = path;
				}
				return _values;
			}
		}

		private static Dictionary<string, object> Load(string path)
		{
			var values = new Dictionary<string, object>();
			if (!File.Exists(path))
				return values;
			foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
			{
				var parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				var key = Uri.UnescapeDataString(parts[1]);
				var text = Uri.UnescapeDataString(parts[2]);
				switch (parts[0])
				{
					case "i":
						values[key] = int.Parse(text, CultureInfo.InvariantCulture);
						break;
					case "f":
						values[key] = float.Parse(text, CultureInfo.InvariantCulture);
						break;
					default:
						values[key] = text;
						break;
				}
			}
			return values;
		}

		/// <summary>Writes every value to the file.</summary>
		public static void Save()
		{
			// Values reach the file only through this call; Unity also writes pending prefs when
			// the application quits.
			lock (Sync)
			{
				var lines = new List<string>();
				foreach (var pair in Values)
				{
					string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
					var text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
					lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
				}
				File.WriteAllLines(_loadedFrom, lines, Encoding.UTF8);
			}
		}

		private static T Get<T>(string key, T defaultValue)
		{
			lock (Sync)
			{
				object value;
				return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
			}
		}

		private static void Set(string key, object value)
		{
			lock (Sync)
				Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			lock (Sync)
				return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (Sync)
				Values.Remove(key);
		}

		public static void DeleteAll()
		{
			lock (Sync)
				Values.Clear();
		}

		public static int GetInt(string key)
		{
			return Get(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static float GetFloat(string key)
		{
			return Get(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static string GetString(string key)
		{
			return Get(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? string.Empty);
		}
	}
}
