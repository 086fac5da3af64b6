/*
 * Typed asset request that turns a loaded Unity object into the requested type and completes with
 * either the result or the failure.
 */
using System;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class LoadAssetRequest<TResourceType> : NetResourceRequest<TResourceType>
		where TResourceType : class
	{
		public string AssetKey { get; private set; }
		public ReferenceInfo ReferenceInfo { get; private set; }

		public LoadAssetRequest(string assetKey, ReferenceInfo referenceInfo, OnResponse<TResourceType> onResponse, OnProgress onProgress, RequestPriority priority, LoadMode loadMode)
			: base(loadMode, onResponse, onProgress, priority)
		{
			AssetKey = assetKey;

			ReferenceInfo = referenceInfo;
		}

		/// <summary>
		/// A failed cast completes the request with the exception instead of throwing to the
		/// caller.
		/// </summary>
		public void Complete(UnityEngine.Object asset)
		{
			TResourceType resource;
			try
			{
				resource = CastAsset(AssetKey, asset);
			}
			catch (Exception exception)
			{
				Complete(exception);
				return;
			}

			Complete(resource);
		}

		public static TResourceType CastAsset(string assetKey, UnityEngine.Object asset)
		{
			// Tries a direct cast first, then, for a GameObject, a component of the requested type
			// on it. If both give null, it throws: a null asset gives the unknown-error message,
			// and any other object gives the wrong-type message naming both types.
			var result = asset as TResourceType;
			if (result == null)
			{
				var gameObject = asset as GameObject;
				if (gameObject != null)
				{
					result = gameObject.GetComponent<TResourceType>();
				}
			}


			if (result == null)
			{
				throw new Exception(asset == null
					? string.Format("Unknown error occured while loading asset '{0}'", assetKey)
					: string.Format("Asset '{0}' requested for load with wrong type '{1}', instead of '{2}' real asset type",assetKey, typeof(TResourceType).Name, asset.GetType().Name));

			}

			return result;

		}
	}
}
