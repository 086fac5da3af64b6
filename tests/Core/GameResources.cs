using System;
using System.IO;
using UnityEngine;

namespace Tests.Core
{
	/// <summary>
	/// The host's part for Resources: data files (.txt) under 002_Game/Resources load as TextAssets.
	/// </summary>
	static class GameResources
	{
		public static void Use()
		{
			var folder = Folder();
			Resources.AssetLoader = (path, type) =>
			{
				var file = Path.Combine(folder, path + ".txt");
				return type == typeof(TextAsset) && File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
			};
		}

		static string Folder()
		{
			var dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!Directory.Exists(Path.Combine(dir.FullName, "002_Game", "Resources")))
				dir = dir.Parent;
			return Path.Combine(dir.FullName, "002_Game", "Resources");
		}
	}
}
