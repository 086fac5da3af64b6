using System;
using UnityEngine;

namespace Game.Resource
{
	/// <summary>
	/// A provider whose resources are prefabs loaded by id from a Resources folder: the ids it knows
	/// are listed, each prefab is "&lt;folder&gt;&lt;id&gt;" and is loaded when first asked for. A resource
	/// made is a copy of the prefab, found as the prefab's TResource component. Enabled, the asset is
	/// the shared provider of TResource (ResourceProvider&lt;TResource&gt;.instance).
	/// </summary>
	public class LoadableResourceProviderAsset<TResource> : ScriptableObject, IResourceProvider<TResource> where TResource : class, IResource
	{
		[SerializeField]
		private string _folder = string.Empty;

		[SerializeField]
		private string[] _ids = new string[0];

		/// <summary>
		/// The index of a listed id; -1 for an unknown one.
		/// </summary>
		public int GetIndex(string id)
		{
			return string.IsNullOrEmpty(id) || _ids == null ? -1 : Array.IndexOf(_ids, id);
		}

		/// <summary>
		/// The prefab of a listed id; null for an unknown id or a prefab that isn't there.
		/// </summary>
		public UnityEngine.Object GetPrefabObject(string id)
		{
			return GetIndex(id) < 0 ? null : Resources.Load(_folder + id);
		}

		/// <summary>
		/// A new copy of the id's prefab, as its TResource; null when there is none.
		/// </summary>
		public TResource Make(string id)
		{
			var prefab = GetPrefabObject(id) as GameObject;
			if (prefab == null)
			{
				return null;
			}
			var copy = (GameObject)UnityEngine.Object.Instantiate(prefab);
			var resource = copy.GetComponent(typeof(TResource)) as TResource;
			if (resource == null)
			{
				Debug.LogErrorFormat("[LoadableResourceProviderAsset] '{0}' has no {1}.", id, typeof(TResource).Name);
				UnityEngine.Object.Destroy(copy);
			}
			return resource;
		}

		/// <summary>
		/// Prefabs load from the Resources folder at once, so the callback runs before this returns.
		/// </summary>
		public void MakeAsync(string id, Action<TResource> finishDelegate)
		{
			var resource = Make(id);
			if (finishDelegate != null)
			{
				finishDelegate(resource);
			}
		}

		protected virtual void OnEnable()
		{
			// The most recently enabled provider becomes the shared one.
			ResourceProvider<TResource>.instance = this;
		}

		protected virtual void OnDestroy()
		{
			if (ReferenceEquals(ResourceProvider<TResource>.instance, this))
			{
				ResourceProvider<TResource>.instance = null;
			}
		}
	}
}
