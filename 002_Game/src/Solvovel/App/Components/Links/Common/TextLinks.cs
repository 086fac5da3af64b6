using UnityEngine.UI;

namespace Solvovel.App.Components.Links.Common
{
	/// <summary>
	/// A node with a value text ("#value") and a label text ("#label"); either falls back to a
	/// Text on the node itself.
	/// </summary>
	public class TextLinks : LinkNode
	{
		public Text Value => GetComponent<Text>("#value", RootKey);

		public Text Label => GetComponent<Text>("#label", RootKey);
	}
}
