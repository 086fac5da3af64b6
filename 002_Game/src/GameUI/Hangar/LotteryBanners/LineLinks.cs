using Solvovel.App.Components.Links.Common;

namespace GameUI.Hangar.LotteryBanners
{
	/// <summary>
	/// One text line of a banner label: shown with its text, hidden when there is none.
	/// </summary>
	public class LineLinks : TextLinks
	{
		public void ActivateState(string text)
		{
			SetVisible(text != null);
			if (text != null)
				Label.TrySetText(text);
		}
	}
}
