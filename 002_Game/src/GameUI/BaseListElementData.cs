namespace GameUI
{
	/// <summary>
	/// The data of one row of a list: its position and whether it has been loaded.
	/// </summary>
	public class BaseListElementData
	{
		public int index;
		public bool isLoaded;
	}
}
