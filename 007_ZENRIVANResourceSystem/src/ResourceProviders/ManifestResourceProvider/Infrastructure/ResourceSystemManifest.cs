/*
 * Holds the resource manifest: asset, bundle and scene entries with their dependency names and
 * custom string data, plus a lowercase index from asset name to the bundle that contains it.
 * Initialize must run after BundleInfos is filled and before GetBundleByAssetName, since that
 * method reads only the index. Dependency lookups walk AssetInfos by exact key, depth-first,
 * sharing a visited set so each asset appears once and cycles end. Trim replaces empty collections
 * with null and Untrim recreates them; the dependency walks read Dependencies.Count, so a trimmed
 * manifest needs Untrim before they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ZENRIVAN.ResourceSystem.Common;
using Debug = UnityEngine.Debug;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider.Infrastructure
{
    public class AssetInfo
    {
        public string Name { get; private set; }

        public string GameAssetTypeTag { get; set; }
        
        public List<string> Dependencies { get; set; }
        
        public Dictionary<string, string> CustomInfo { get; set; }

        /// <summary>
        /// Starts with empty Dependencies and CustomInfo; Trim may set both to null.
        /// </summary>
        public AssetInfo(string name)
        {
            Name = name;
            Dependencies = new List<string>();
            CustomInfo = new Dictionary<string, string>();
        }
    }
    
    public class BundleInfo : ManageableContent
    {
        public string Name { get; private set; }

        /// <summary>
        /// Holds asset names, not AssetInfo objects; Initialize maps each of them to this bundle.
        /// </summary>
        public List<string> AssetInfos { get; set; }
        
        public Dictionary<string, string> CustomInfo { get; set; }
        
        public long Size { get; set; }
        
        /// <summary>
        /// CustomInfo stays null here until Untrim creates it; the bundle name serves as the
        /// content key.
        /// </summary>
        public BundleInfo(string name, List<string> assetNames) : base(null, null)
        {
            Name = name;
            AssetInfos = assetNames;
        }
        
        public override string GetKey()
        {
            return Name;
        }
    }
    
    public class SceneInfo
    {
        public string Name { get; set; }
        
        public List<string> Dependencies { get; set; }
        
        public Dictionary<string, string> CustomInfo { get; set; }

        public SceneInfo()
        {
            Dependencies = new List<string>();
            CustomInfo = new Dictionary<string, string>();
        }
        
        public SceneInfo(string name) : this()
        {
            Name = name;
        }
    }
    
    public class ResourceSystemManifest
    {
        /// <summary>
        /// Filled only by Initialize; keys are lowercased asset names mapped to their containing
        /// bundle.
        /// </summary>
        private readonly Dictionary<string, BundleInfo> _infoIndex = new Dictionary<string, BundleInfo>();

        public Dictionary<string, AssetInfo> AssetInfos { get; private set; }
        
        public Dictionary<string, BundleInfo> BundleInfos { get; private set; }
        
        public Dictionary<string, SceneInfo> SceneInfos { get; private set; }

        public ResourceSystemManifest()
        {
            AssetInfos = new Dictionary<string, AssetInfo>();
            BundleInfos = new Dictionary<string, BundleInfo>();
            SceneInfos = new Dictionary<string, SceneInfo>();
        }

        public BundleInfo GetBundleByAssetName(string assetName)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                throw new ArgumentException("Asset name is empty");
            }
            
            // The name is lowercased for the lookup, so it ignores case, unlike the AssetInfos
            // lookups below.
            if (!_infoIndex.TryGetValue(assetName.ToLower(), out var bundleInfo))
            {
                throw new ArgumentException($"Asset {assetName} not found in Manifest");
            }
            
            return bundleInfo;
        }
        
        public List<AssetInfo> GetAssetWithDependencies([NotNull] string assetKey)
        {
            if (string.IsNullOrEmpty(assetKey))
            {
                throw new ArgumentNullException(nameof(assetKey));
            }
            
            // The indexer throws KeyNotFoundException for an unknown key, and the key is matched
            // exactly, case included.
            var assetInfo = AssetInfos[assetKey];
            var result = new List<AssetInfo> {assetInfo};
            
            // Seeding the visited set with the root keeps it from appearing again when a
            // dependency points back to it. For A depending on B and C, and B on C, the result is
            // A, B, C: C is added under B and skipped when met again.
            result.AddRange(GetAssetsDependencies(assetInfo.Dependencies, new HashSet<string> {assetKey}));

            return result;
        }

        public List<AssetInfo> GetAssetInfosByTag(string tag)
        {
            if (string.IsNullOrEmpty(tag))
            {
                throw new ArgumentException("Tag name is empty");
            }
            
            // Tags are compared with ordinal, case-sensitive string equality.
            var result = AssetInfos.Values.Where(assetInfo => assetInfo.GameAssetTypeTag == tag).ToList();

            if (result == null)
            {
                throw new ArgumentException($"Manifest don't contains any bundles for '{tag}' GameAssetType.Tag ");
            }

            return result.Distinct().ToList();
        }
        
        public List<AssetInfo> GetSceneDependencies(SceneInfo sceneInfo)
        {
            if (sceneInfo == null)
            {
                throw new ArgumentNullException(nameof(sceneInfo));
            }
            
            // The scene itself has no entry in the result, only its dependencies.
            return GetAssetsDependencies(sceneInfo.Dependencies);
        }
        
        private List<AssetInfo> GetAssetsDependencies(List<string> assetNames)
        {
            return GetAssetsDependencies(assetNames, new HashSet<string>());
        }

        /// <summary>
        /// Walks depth-first: each new dependency is followed at once by its own dependencies, and
        /// the visited set is shared across the whole walk, so an asset reached through two paths
        /// appears only at its first place.
        /// </summary>
        private List<AssetInfo> GetAssetsDependencies(List<string> assetNames, HashSet<string> visited)
        {
            var result = new List<AssetInfo>();

            var dependenciesCount = assetNames.Count;
            
            for (var i = 0; i < dependenciesCount; i++)
            {
                var dependency = assetNames[i];

                if (AssetInfos.TryGetValue(dependency, out _))
                {
                    if (!visited.Add(dependency))
                    {
                        continue;
                    }
                    var dependencyInfo = AssetInfos[dependency];
                    // Assets already visited are skipped, so a dependency loop ends.
                    result.Add(dependencyInfo);
                    result.AddRange(GetAssetsDependencies(dependencyInfo.Dependencies, visited));
                }
                else
                {
                    // A dependency name missing from AssetInfos aborts the whole walk with this
                    // exception.
                    throw new NullReferenceException($"Dependency '{dependency}' doesn't have AssetInfo in manifest. Check your processors for custom adding dependencies or AssetInfos");
                }
            }

            return result.Distinct().ToList();
        }
        
        public void Initialize()
        {
            // Clearing first lets Initialize run again after BundleInfos changes.
            _infoIndex.Clear();
            
            foreach (var bundleInfo in BundleInfos.Values)
            {
                var assetsCount = bundleInfo.AssetInfos.Count;

                for (var i = 0; i < assetsCount; i++)
                {
                    var assetInfoName = bundleInfo.AssetInfos[i];
                    
                    // Add throws if two bundles list the same asset name, compared after
                    // lowercasing.
                    _infoIndex.Add(assetInfoName.ToLower(), bundleInfo);
                }
            }
        }

        public void Trim()
        {
            foreach (var bundleInfo in BundleInfos.Values)
            {
                // Only empty collections are nulled; SceneInfo dependencies and custom data are
                // left as they are.
                if (bundleInfo.CustomInfo != null && bundleInfo.CustomInfo.Count == 0)
                {
                    bundleInfo.CustomInfo = null;
                }
            }
            
            foreach (var assetInfo in AssetInfos.Values)
            {
                if (assetInfo.CustomInfo != null && assetInfo.CustomInfo.Count == 0)
                {
                    assetInfo.CustomInfo = null;
                }

                if (assetInfo.Dependencies != null && assetInfo.Dependencies.Count == 0)
                {
                    assetInfo.Dependencies = null;
                }
            }
            
            if (SceneInfos != null && SceneInfos.Count == 0)
            {
                SceneInfos = null;
            }
        }

        public void Untrim()
        {
            foreach (var bundleInfo in BundleInfos.Values)
            {
                // Recreates every collection Trim may have nulled, including bundle CustomInfo,
                // which the BundleInfo constructor itself leaves null.
                if (bundleInfo.CustomInfo == null)
                {
                    bundleInfo.CustomInfo = new Dictionary<string, string>();
                }
            }
            
            foreach (var assetInfo in AssetInfos.Values)
            {
                if (assetInfo.CustomInfo == null)
                {
                    assetInfo.CustomInfo = new Dictionary<string, string>();
                }

                if (assetInfo.Dependencies == null)
                {
                    assetInfo.Dependencies = new List<string>();
                }
            }
            
            if (SceneInfos == null)
            {
                SceneInfos = new Dictionary<string, SceneInfo>();
            }
        }
        
        public void Clear()
        {
            _infoIndex.Clear();
            AssetInfos.Clear();
            BundleInfos.Clear();
            // SceneInfos may be null after Trim, while Trim never nulls the other collections.
            SceneInfos?.Clear();
        }
    }
}
