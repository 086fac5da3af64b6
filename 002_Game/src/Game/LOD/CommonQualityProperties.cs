using System;

namespace Game.LOD
{
	/// <summary>
	/// Quality settings that no single category owns: scene detail, mesh effects, asset unloading.
	/// </summary>
	[Serializable]
	public class CommonQualityProperties : QualityProperties
	{
		/// <summary>
		/// Which set of additive scenes a battle loads.
		/// </summary>
		public SceneLevelOfDetails SceneLevelOfDetails = SceneLevelOfDetails.High;

		/// <summary>
		/// Whether effects drawn on the mech's meshes are shown.
		/// </summary>
		public bool MeshVfx = true;

		/// <summary>
		/// Seconds between unloads of unused assets during a battle.
		/// </summary>
		public float UnloadPeriodImGameplay = 30.0f;
	}
}
