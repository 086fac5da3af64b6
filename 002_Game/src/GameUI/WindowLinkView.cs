namespace GameUI
{
	/// <summary>
	/// A popup window with linked children that mediators serve (see WindowView).
	/// </summary>
	public class WindowLinkView : WindowView
	{
	}
}
