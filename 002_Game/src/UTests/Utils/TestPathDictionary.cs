using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTests.Utils
{
	/// <summary>
	/// The UI tests' names for scene objects: each key maps to the object's path in the scene. It
	/// is kept as an asset in Resources; without one, no key is known.
	/// </summary>
	public class TestPathDictionary : ScriptableObject
	{
		public const string ResourcePath = "UTests/TestPathDictionary";

		[Serializable]
		public class Entry
		{
			public string key;
			public string path;
		}

		private static TestPathDictionary _instance;

		public List<Entry> entries = new List<Entry>();

		public static TestPathDictionary Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Resources.Load<TestPathDictionary>(ResourcePath) ?? CreateInstance<TestPathDictionary>();
				}

				return _instance;
			}
		}

		/// <summary>
		/// The scene path that key names; false when the key is unknown.
		/// </summary>
		public bool FindByKey(string key, out string path)
		{
			Entry entry = entries.Find(e => e.key == key);
			path = entry != null ? entry.path : string.Empty;
			return entry != null;
		}
	}
}
