// Stands in for Unity's Resources folder: prefabs come from the host's loader, art loads as blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> Placeholders = new Dictionary<string, Object>();

		/// <summary>Builds the prefab (a view) stored at a Resources path, or returns null when there is none.</summary>
		public static Func<string, Type, Object> AssetLoader { get; set; }

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		/// <summary>
		/// A prefab or data asset is asked of AssetLoader; art (textures, sprites, sounds, materials ...) that
		/// isn't there loads as a blank placeholder named after its path, the same instance each time.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var loader = AssetLoader;
			var asset = loader != null ? loader(path, systemTypeInstance) : null;
			if (asset != null)
				return asset;
			if (systemTypeInstance == typeof(Object) || typeof(GameObject) == systemTypeInstance || typeof(Component).IsAssignableFrom(systemTypeInstance)
				|| typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))
				return null;
			if (systemTypeInstance.IsAbstract)
				return null;
			var key = systemTypeInstance.FullName + ":" + path;
			Object placeholder;
			lock (Placeholders)
			{
				if (!Placeholders.TryGetValue(key, out placeholder) || !placeholder)
				{
					placeholder = (Object)Cloner.Create(systemTypeInstance);
					placeholder.name = path.Substring(path.LastIndexOf('/') + 1);
					Placeholders[key] = placeholder;
				}
			}
			return placeholder;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			return LoadAsync(path, typeof(Object));
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return LoadAsync(path, typeof(T));
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var request = new ResourceRequest { asset = Load(path, type) };
			request.Finish();
			return request;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		/// <summary>Forgets placeholders; they are made again on the next Load.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			lock (Placeholders)
				Placeholders.Clear();
			var operation = new AsyncOperation();
			operation.Finish();
			return operation;
		}
	}
}
