namespace Solvovel.App.Components.Links.Common
{
	/// <summary>
	/// A widget node shown or hidden as a whole, with its value and label texts.
	/// </summary>
	public class WidgetLinks : TextLinks
	{
	}
}
