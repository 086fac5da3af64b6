// Stands in for Unity's asynchronous operations, asset bundles and the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		private bool _isDone;

		public bool isDone
		{
			get { return _isDone; }
		}

		public float progress { get; internal set; }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;

		public event Action<AsyncOperation> completed;

		internal void Finish()
		{
			progress = 1f;
			_isDone = true;
			var handler = completed;
			if (handler != null)
				handler(this);
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }

		public Object[] allAssets
		{
			get { return asset == null ? new Object[0] : new[] { asset }; }
		}
	}

	/// <summary>A bundle read from a file; its assets are art, so each loads as a blank placeholder named after it.</summary>
	public class AssetBundle : Object
	{
		private readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
		private static readonly List<AssetBundle> Loaded = new List<AssetBundle>();

		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			var bundle = new AssetBundle { name = Path.GetFileName(path) };
			Loaded.Add(bundle);
			return bundle;
		}

		/// <summary>
		/// The bytes are ignored and a bundle is always returned; Unity parses them and returns
		/// null for data that is not an asset bundle.
		/// </summary>
		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			var bundle = new AssetBundle { name = "memory" };
			Loaded.Add(bundle);
			return bundle;
		}

		/// <summary>
		/// Any name gives an asset here, made on first use and reused after; Unity's LoadAsset
		/// returns null for a name the bundle lacks.
		/// </summary>
		public Object LoadAsset(string name)
		{
			Object asset;
			if (!_assets.TryGetValue(name, out asset))
				_assets[name] = asset = new Object { name = name };
			return asset;
		}

		public AssetBundleRequest LoadAssetAsync(string name)
		{
			var request = new AssetBundleRequest { asset = LoadAsset(name) };
			request.Finish();
			return request;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (var asset in _assets.Values)
					asset.IsDestroyed = true;
			}
			_assets.Clear();
			Loaded.Remove(this);
			IsDestroyed = true;
		}
	}
}
