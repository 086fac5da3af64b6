namespace Solvovel.MVCS.Example
{
	/// <summary>
	/// Ids of the scene parts the example installer binds for the start-up command.
	/// </summary>
	public enum MvcsExampleUIParts
	{
		UiRoot,
		Dialog
	}
}
