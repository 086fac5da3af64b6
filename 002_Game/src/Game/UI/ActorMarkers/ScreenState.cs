using System;

namespace Game.UI.ActorMarkers
{
	/// <summary>
	/// Where a marked actor is relative to the screen; flags, so a widget can react to several.
	/// </summary>
	[Flags]
	public enum ScreenState
	{
		OnScreen = 1,
		Left = 2,
		Right = 4,
		Up = 8,
		Down = 16
	}
}
