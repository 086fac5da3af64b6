/*
 * Creates one manager GameObject on first access of instance and keeps one shared
 * CachedObject.Cache for each prefab, built from the prefab's own CachedObject component. GetCache
 * fills the map lazily, and OnDestroy clears the static reference so a later access builds a fresh
 * manager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.ObjectCache
{
    public class ObjectCacheManager:MonoBehaviour
    {
        public static ObjectCacheManager instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("ObjectCacheManager");
                    _instance = go.AddComponent<ObjectCacheManager>();
                    // Init must follow AddComponent so that _cacheMap exists before any GetCache
                    // call.
                    _instance.Init();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Unlike instance, this never creates the manager.
        /// </summary>
        public static bool isExists
        {
            get
            {
                return _instance != null;
            }
        }

        public CachedObject.Cache GetCache(GameObject prefab)
        {
            CachedObject.Cache cache;
            if (_cacheMap.TryGetValue(prefab, out cache))
            {
                return cache;
            }

            // 처음이다. 별도의 캐시가 필요하다.
            CachedObject c = prefab.GetComponent<CachedObject>();
            // Prefabs without a CachedObject get null and are never stored, so each later call
            // repeats the component lookup.
            if (object.ReferenceEquals(c, null) == false)
            {
                cache = c.CreateCache(prefab);
                _cacheMap.Add(prefab, cache);
                return cache;
            }

            return null;
        }

        void Init()
        {
            _cacheMap = new Dictionary<GameObject, CachedObject.Cache>();
        }
        void OnDestroy()
        {
            _instance = null;
        }

        Dictionary<GameObject, CachedObject.Cache> _cacheMap;
        static ObjectCacheManager _instance = null;
    }
}
