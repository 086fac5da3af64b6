using Solvovel.App.Utils.Extensions;

namespace Solvovel.App.Components.Links.Common
{
	/// <summary>
	/// A button that can wait for an answer: while waiting, the "#wait" node shows and the button
	/// takes no clicks.
	/// </summary>
	public class WaitButtonLinks : ButtonLinks
	{
		public void SetWaitState(bool isWaiting)
		{
			GetGameObject("#wait").TrySetActive(isWaiting);
			Button.May(x => x.interactable = !isWaiting);
		}
	}
}
