/*
 * Unity ScriptableObject that serves resources of one type from an inspector-set array of sources,
 * looked up by string id or by index. OnEnable compacts the array so valid sources fill the front,
 * builds the id-to-index map and registers the asset as the shared provider instance. OnDestroy
 * clears the map and unregisters the asset. The Async methods finish synchronously, calling the
 * delegate before they return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Resource
{
	public class ResourceProviderAsset<TResource, TResourceSource> : ScriptableObject, IResourceProvider<TResource> where TResource : class, IResource where TResourceSource : UnityEngine.Object, IResourceSource
	{
		public int count
		{
			get { return _validResourceCount; }
		}

		public string GetId (int index)
		{
			// The bound is the compacted count, not the array length, so the emptied slots left at
			// the end give null.
			if (index < _validResourceCount){
				return _resources [index].id;
			}
			return null;
		}

		public int GetIndex(string id)
		{
			int idx;
			if (_idToIndexMap.TryGetValue(id, out idx))
			{
				return idx;
			}
			return -1;
		}

		public UnityEngine.Object GetPrefabObject (string id)
		{
			int idx;
			if (_idToIndexMap.TryGetValue (id, out idx)) {
				return GetPrefabObject (idx);
			}
			return null;
		}

		public UnityEngine.Object GetPrefabObject (int index)
		{
			if (index < _validResourceCount) {
				return _resources[index].GetPrefabObject ();
			}
			return null;
		}

		public void GetPrefabObjectAsync(string id, Action<UnityEngine.Object> finishDelegate)
		{
			var prefabObject = GetPrefabObject(id);
			if (null != finishDelegate)
			{
				finishDelegate(prefabObject);
			}
		}

		public void GetPrefabObjectAsync(int index, Action<UnityEngine.Object> finishDelegate)
		{
			var prefabObject = GetPrefabObject(index);
			if (null != finishDelegate)
			{
				finishDelegate(prefabObject);
			}
		}

		public TResource Make (string id)
		{
			int idx;
			if (_idToIndexMap.TryGetValue (id, out idx)) {
				return Make (idx);
			}
			return null;
		}

		public TResource Make (int index)
		{
			if (index < _validResourceCount) {
				// The cast gives null when the source's product is not a TResource.
				return _resources[index].Make() as TResource;
			}
			return null;
		}

		public void MakeAsync (string id, Action<TResource> finishDelegate)
		{ 
			var result = Make (id);
			if (null != finishDelegate) {
				finishDelegate (result);
			}
		}

		public void MakeAsync (int index, Action<TResource> finishDelegate)
		{
			var result = Make (index);
			if (null != finishDelegate) {
				finishDelegate (result);
			}
		}

		protected virtual void OnEnable ()
		{
			int resourceCount = _resources != null ? _resources.Length : 0;

			_idToIndexMap =  new Dictionary<string, int> (resourceCount);

			for (int i = 0; i < resourceCount; ++i) {
				TResourceSource resource = _resources [i];
				if (null != resource) {
					string id = resource.id;
					if (string.IsNullOrEmpty(id) == false)
					{
						// With duplicate ids the first index wins. Later duplicates stay in the
						// array and count toward the valid count, but no id maps to them.
						if (_idToIndexMap.ContainsKey(id) == false)
						{
							_idToIndexMap.Add(id, i);
						}
						continue;
					}
				}
				// An entry with a null source or an empty id is overwritten by the last live slot,
				// which is then nulled, and i steps back so the moved entry is checked. Example:
				// [A, null, B] becomes [A, B, null] with count 2, and B maps to 1.
				--resourceCount;
				_resources [i] = _resources [resourceCount];
				_resources [resourceCount] = null;
				--i;
			}

			_validResourceCount = resourceCount;
			ResourceProvider<TResource>.instance = this;
		}

		protected virtual void OnDestroy ()
		{
			_idToIndexMap = null;
			// The shared instance is cleared only if this asset still holds it, so a provider
			// enabled later is not unregistered.
			if (object.ReferenceEquals(ResourceProvider<TResource>.instance, this)) {
				ResourceProvider<TResource>.instance = null;
			}
		}

		[SerializeField]
		private TResourceSource[] _resources = null;
		private Dictionary<string, int> _idToIndexMap = null;
		private int _validResourceCount = 0;
	}
}
