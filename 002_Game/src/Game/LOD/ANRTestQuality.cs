/*
 * Serializable quality profile whose defaults turn on mesh combining, asset unloading and
 * destroying original meshes, and leave NoCombineOldFix off.
 */
using UnityEngine;

namespace Game.LOD
{
	[System.Serializable]
	public class ANRTestQualityProperties : QualityProperties
	{
		public bool NoCombineOldFix = false;

		public bool CombineMeshes = true;
		public bool UnloadAssetsEnabled = true;
		public bool DestroyOriginalMeshes = true;
	}

	[System.Serializable]
	public class ANRTestQuality : SerializableQuality
	{
		protected override QualityProperties CreateDefault()
		{
			// These defaults match the field initializers.
			return new ANRTestQualityProperties
			       	{
					CombineMeshes = true,
					UnloadAssetsEnabled = true,
					DestroyOriginalMeshes = true,
					NoCombineOldFix = false
				};
		}
	}

}
