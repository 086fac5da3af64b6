namespace Game
{
	/// <summary>
	/// The stages AppLifeCycleController moves through; Initialization is the start value.
	/// </summary>
	public enum ApplicationState
	{
		Initialization,
		Menu,
		Gameplay,
		Reloading
	}
}
