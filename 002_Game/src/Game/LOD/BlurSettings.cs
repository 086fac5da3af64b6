using System;

namespace Game.LOD
{
	/// <summary>
	/// The settings of one shadow blur pass; ShadowsProperties keeps one per pass.
	/// </summary>
	[Serializable]
	public class BlurSettings
	{
	}
}
