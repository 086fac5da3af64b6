/*
 * Request to load a list of bundles that is completed through SimpleRequest's callback. It records
 * whether the bundles go to memory and which load mode to use, for the code that processes it.
 */
using System.Collections.Generic;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider.Infrastructure;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
    public class LoadBundlesRequest : SimpleRequest
    {
        public List<BundleInfo> BundleInfos { get; private set; }
        public bool LoadToMemory { get; private set; }
		public LoadMode LoadMode { get; private set; }

		public LoadBundlesRequest(List<BundleInfo> bundleInfos, OnResponse onResponse, OnProgress onProgress, bool loadToMemory
			, RequestPriority priority, LoadMode loadMode)
            : base(onResponse, onProgress, priority)
        {
            BundleInfos = bundleInfos;
            LoadToMemory = loadToMemory;
	        LoadMode = loadMode;
        }

    }
}
