using System;

namespace GameUI
{
	/// <summary>
	/// How a garage's 3D mech row is laid out and moves: the distance between slots, how many
	/// slots the screen width shows, and the snapping speed in slots per second.
	/// </summary>
	[Serializable]
	public class Garage3DMechListSettings
	{
		public float SlotSpacing = 4f;
		public float VisibleSlots = 3f;
		public float SnapSpeed = 6f;
	}
}
