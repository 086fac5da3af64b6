// Stands in for Unity's ColorBlock: the tints a selectable would show in its states.
using System;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
	}
}
