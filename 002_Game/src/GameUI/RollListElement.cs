namespace GameUI
{
	/// <summary>
	/// A row of a cycled roll list (the spinning reward list); rows are reused as the roll turns,
	/// so each draws itself wholly from the data it is given.
	/// </summary>
	public class RollListElement : BaseListElement
	{
	}
}
