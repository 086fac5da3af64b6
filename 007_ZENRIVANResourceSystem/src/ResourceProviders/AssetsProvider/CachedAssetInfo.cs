/*
 * Tracks one cached asset and the list of ReferenceInfos holding it, keeping at most one copy of
 * each matching reference. Two references match when they have the same referrer and either the
 * same request key, or a stored null key against a request key equal to the asset's key.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class CachedAssetInfo
	{
		public string Key { get; private set; }
		public Object Asset { get; private set; }
		public List<ReferenceInfo> ReferenceInfos { get; private set; }

		public CachedAssetInfo(string key, Object asset, ReferenceInfo referenceInfo)
		{
			Key = key;
			Asset = asset;

			ReferenceInfos = new List<ReferenceInfo>();
			ReferenceInfos.Add(referenceInfo);
		}

		public bool IsFree()
		{
			if (ReferenceInfos.Count == 0)
				return true;

			// An entry that still has references is free when every referrer is null or reports
			// itself disposed, so a destroyed GameObject no longer keeps the asset.
			return ReferenceInfos.All(item => item.Referrer == null || item.Referrer.IsDisposed());
		}

		public bool ContainsReference(ReferenceInfo referenceInfo)
		{
			return ReferenceInfos.Any(item => IsSameReferenceInfos(referenceInfo, item));
		}

		public bool RemoveReferenceInfos(IReferrer referrer)
		{
			// Walks backwards so that removals do not shift the indexes still to be visited.
			var index = ReferenceInfos.Count - 1;
			var isRemove = false;
			for (var i = index; i >= 0; i--)
			{
				var item = ReferenceInfos[i];
				if (item.Referrer == referrer)
				{
					RemoveReference(item);
					isRemove = true;
				}
			}

			return isRemove;
		}

		public void RemoveReference(ReferenceInfo referenceInfo)
		{
			ReferenceInfos.RemoveAll(item => IsSameReferenceInfos(referenceInfo, item));
		}

		/// <summary>
		/// Removes the reference; true when the entry held it and no reference is left.
		/// </summary>
		public bool ReleaseReference(ReferenceInfo referenceInfo)
		{
			if (!ContainsReference(referenceInfo))
				return false;

			RemoveReference(referenceInfo);
			return ReferenceInfos.Count == 0;
		}

		public void AddReference(ReferenceInfo referenceInfo)
		{
			if (ContainsReference(referenceInfo))
				return;

			ReferenceInfos.Add(referenceInfo);
		}

		#region Private methods

		private bool IsSameReferenceInfos(ReferenceInfo referenceInfo, ReferenceInfo myReferenceInfo)
		{
			if (referenceInfo.Referrer != myReferenceInfo.Referrer)
				return false;

			// Example: for an entry keyed 'a', a stored reference with a null key matches a query
			// with key 'a' from the same referrer, but a stored key 'a' does not match a query
			// with a null key.
			return (myReferenceInfo.RequestKey == referenceInfo.RequestKey) || (myReferenceInfo.RequestKey == null && referenceInfo.RequestKey == Key);
		}

		#endregion
	}
}
