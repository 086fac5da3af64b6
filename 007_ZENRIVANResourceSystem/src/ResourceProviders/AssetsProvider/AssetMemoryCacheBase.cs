/*
 * Keeps loaded Unity objects in a dictionary keyed by asset key, with each entry tracking which
 * referrers hold it, and decides when entries may be dropped. Every access locks the dictionary
 * itself, so a derived class must assign CachedAssets before any call. Public lookups lower-case
 * the key, while AddAsset stores the key as given, so a key that is added must already be
 * lower-case for later lookups to find it. The unload methods only remove entries and return the
 * removed keys; they do not destroy or unload the objects themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENRIVAN.ResourceSystem.Common;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
    public class AssetMemoryCacheBase : IDisposable
    {
        public int MaxActiveLoadings{ get; set; }	

        #region Fields

        protected Dictionary<string, CachedAssetInfo> CachedAssets;

        #endregion

        #region Public methods

        public bool Contains(string assetKey)
        {
            if (assetKey == null)
            {
                throw new ArgumentNullException("assetKey");
            }

            assetKey = assetKey.ToLower();

            #region Critical section

            lock (CachedAssets)
            {
                return CachedAssets.ContainsKey(assetKey);
            }

            #endregion
        }

        /// <summary>
        /// Returning a cached asset also registers referenceInfo on its entry, so each successful
        /// get needs a matching unload with the same reference info before the entry can become
        /// free. A miss throws KeyNotFoundException, or returns null when throwException is false.
        /// </summary>
        public UnityEngine.Object GetAsset(string assetKey, ReferenceInfo referenceInfo, bool throwException = true)
        {
            if (assetKey == null)
            {
                throw new ArgumentNullException("assetKey");
            }

            if (referenceInfo == null)
            {
                throw new ArgumentNullException("referenceInfo");
            }

            assetKey = assetKey.ToLower();

            #region Critical section

            lock (CachedAssets)
            {
                CachedAssetInfo itemCachedAssetInfo = null;
                if (!CachedAssets.TryGetValue(assetKey, out itemCachedAssetInfo))
                {
                    if (throwException)
                        throw new KeyNotFoundException(string.Format("Asset with key '{0}' not found in cache, use load before", assetKey));				
					return null;
                }

                itemCachedAssetInfo.AddReference(referenceInfo);

                return itemCachedAssetInfo.Asset;		
            }

            #endregion
        }

        protected void AddAsset(string assetKey, UnityEngine.Object asset, ReferenceInfo referenceInfo)
        {
            #region Critical section

            lock (CachedAssets)
            {
                // Adding an existing key does not replace the stored asset; it only adds the
                // reference, and AddReference skips a reference that is already present.
                if (!CachedAssets.ContainsKey(assetKey))
                {
                    CachedAssets.Add(assetKey, new CachedAssetInfo(assetKey, asset, referenceInfo));
                }
                else
                {
                    CachedAssets[assetKey].AddReference(referenceInfo);
                }
            }

            #endregion
        }

        /// <summary>
        /// Keys are collected into a list first because a Dictionary cannot be modified while its
        /// Values are being enumerated; condition runs inside the lock.
        /// </summary>
        public List<string> UnloadAssets( Func<CachedAssetInfo, bool> condition)
        {
            List<string> keysToRemove;

            #region Critical section

            lock (CachedAssets)
            {
              
                keysToRemove = CachedAssets.Values.Where(condition)
                                                  .Select(info => info.Key)
                                                  .ToList();

                for (int i = 0, count = keysToRemove.Count; i < count; i++)
                {
                    var itemKey = keysToRemove[i];
                    CachedAssets.Remove(itemKey);
                }
            }
            #endregion 

            return keysToRemove;
        }

        public List<string> UnloadUnusedAssets()
        {


            var keysToRemove = new List<string>();

            #region Critical section
            lock (CachedAssets)
            {
          
                // An entry counts as unused when IsFree reports no live referrer, which includes
                // entries whose referrers have all been disposed.
                foreach (var info in CachedAssets.Values)
                {
                    if (info.IsFree())
                    {
                        keysToRemove.Add(info.Key);
                    }
                }

                for (int i = 0, count = keysToRemove.Count; i < count; i++)
                {
                    var itemKey = keysToRemove[i];
                    CachedAssets.Remove(itemKey);
                }
            }
            #endregion 

            return keysToRemove;
        }

        public bool UnloadAsset(string assetKey, ReferenceInfo referenceInfo = null)
        {
            if (assetKey == null)
            {
                throw new ArgumentNullException("assetKey");
            }

            assetKey = assetKey.ToLower();

            #region Critical section

            lock (CachedAssets)
            {
                CachedAssetInfo itemCachedAssetInfo = null;
                if (!CachedAssets.TryGetValue(assetKey, out itemCachedAssetInfo))
                {
                    return false;
                }

                // With a reference, only that reference is removed, and the entry goes only if
                // nothing live still refers to it; with null, the entry is removed outright.
                // Example: for an entry held by A and B, unloading with A leaves B, so the call
                // returns false and keeps the entry; a later unload with null returns true and
                // removes it.
                if (referenceInfo != null)
                    itemCachedAssetInfo.RemoveReference(referenceInfo);

                var invokeRelease = referenceInfo == null || itemCachedAssetInfo.IsFree();
                if (invokeRelease)
                {
                    CachedAssets.Remove(assetKey);
                }

                return invokeRelease;
            }

            #endregion
        }

        protected virtual void ReleaseUnmanagedResources()
        {
            #region Critical section

            lock (CachedAssets)
            {
                CachedAssets.Clear();            
            }

            #endregion
        }

        public void Dispose()
        {
            ReleaseUnmanagedResources();

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer clears the dictionary too; Dispose suppresses the finalizer so the clear
        /// runs only once.
        /// </summary>
        ~AssetMemoryCacheBase()
        {
            ReleaseUnmanagedResources();
        }

        #endregion

    }
}
