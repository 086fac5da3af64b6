using System;

namespace Game.UI.ActorMarkers
{
	/// <summary>
	/// The marked actor's relation to the local player; flags, so settings can pick several.
	/// </summary>
	[Flags]
	public enum MarkerType
	{
		Enemy = 1,
		Friend = 2,
		Squad = 4
	}
}
