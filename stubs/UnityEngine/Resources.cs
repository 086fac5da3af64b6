// Stands in for Unity's Resources folder: prefabs and data are read from a folder (ViewReader), art loads as blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> Placeholders = new Dictionary<string, Object>();

		/// <summary>The folder Resources paths are read from (the host sets it); null: no folder.</summary>
		public static string Folder { get; set; }

		/// <summary>Asked before the folder: the prefab or data asset at a path, or null (a test's own asset).</summary>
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
		/// A prefab or data asset comes from the folder (a Component type: that component of the prefab's
		/// root), a TextAsset from its data file; art (textures, sprites, sounds, materials ...) that
		/// isn't there loads as a blank placeholder named after its path, the same instance each time.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var loader = AssetLoader;
			var asset = loader != null ? loader(path, systemTypeInstance) : null;
			if (asset == null && Folder != null && systemTypeInstance != typeof(TextAsset))
				asset = FromFolder(path, systemTypeInstance);
			if (asset == null && Folder != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				asset = ViewReader.LoadText(Folder, path);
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

		private static Object FromFolder(string path, Type type)
		{
			var asset = ViewReader.Load(Folder, path);
			var prefab = asset as GameObject;
			if (prefab != null && typeof(Component).IsAssignableFrom(type))
				return prefab.GetComponent(type);
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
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
