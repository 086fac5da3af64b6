using System;

namespace GameUI
{
	/// <summary>
	/// What the top line hides; flags combine.
	/// </summary>
	[Flags]
	public enum TopPanelStates
	{
		None = 0,
		NoWorkshopPoints = 1,
		NoBankButton = 2
	}
}
