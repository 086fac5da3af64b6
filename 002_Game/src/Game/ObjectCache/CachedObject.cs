using System.Collections.Generic;
using UnityEngine;

namespace Game.ObjectCache
{
	/// <summary>
	/// A prefab's object that is reused instead of destroyed: its cache hands out copies that have
	/// gone inactive before it makes new ones.
	/// </summary>
	public class CachedObject : MonoBehaviour
	{
		public Cache CreateCache(GameObject prefab)
		{
			return new Cache(prefab);
		}

		/// <summary>
		/// The copies of one prefab; a copy is free again once its game object is inactive.
		/// </summary>
		public class Cache
		{
			private readonly GameObject _prefab;
			private readonly List<CachedObject> _objects = new List<CachedObject>();

			public Cache(GameObject prefab)
			{
				_prefab = prefab;
			}

			/// <summary>
			/// An inactive copy, activated, or a new one; its ICachedObjectDelegate components are
			/// told. Null once the prefab is gone.
			/// </summary>
			public CachedObject TryRetainObject()
			{
				_objects.RemoveAll(o => o == null);
				CachedObject retained = _objects.Find(o => !o.gameObject.activeSelf);
				if (retained == null)
				{
					if (_prefab == null)
					{
						return null;
					}

					retained = Instantiate(_prefab).GetComponent<CachedObject>();
					_objects.Add(retained);
				}

				retained.gameObject.SetActive(true);
				foreach (ICachedObjectDelegate objectDelegate in retained.GetComponents<ICachedObjectDelegate>())
				{
					objectDelegate.OnActivate();
				}

				return retained;
			}
		}
	}
}
