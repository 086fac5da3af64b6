using UnityEngine.UI;

namespace Solvovel.App.Components.Links.Common
{
	/// <summary>
	/// A button node: the Button on the node itself and its texts.
	/// </summary>
	public class ButtonLinks : TextLinks
	{
		public Button Button => GetComponent<Button>(RootKey);

		public Button.ButtonClickedEvent OnClick => Button.onClick;
	}
}
