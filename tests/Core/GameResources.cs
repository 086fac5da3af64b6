using System;
using System.IO;
using UnityEngine;

namespace Tests.Core
{
	/// <summary>
	/// The host's part for Resources: data files (.txt) under 002_Game/Resources load as TextAssets,
	/// and "Core/CoroutineApiProvider" (no view ships yet) is an object with that behaviour.
	/// </summary>
	static class GameResources
	{
		const string CoroutineApiProviderPath = "Core/CoroutineApiProvider";

		static GameObject _coroutineApiProvider;

		public static void Use()
		{
			var folder = Folder();
			Resources.AssetLoader = (path, type) =>
			{
				if (path == CoroutineApiProviderPath)
					return CoroutineApiProvider();
				var file = Path.Combine(folder, path + ".txt");
				return type == typeof(TextAsset) && File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
			};
		}

		static GameObject CoroutineApiProvider()
		{
			if (!_coroutineApiProvider)
			{
				_coroutineApiProvider = new GameObject("CoroutineApiProvider");
				_coroutineApiProvider.AddComponent<Game.Core.CoroutineApiProvider>();
			}
			return _coroutineApiProvider;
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
