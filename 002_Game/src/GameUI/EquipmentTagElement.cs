using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// One tag or stat widget of an equipment panel: its icon, header, description and value.
	/// </summary>
	public class EquipmentTagElement : MonoBehaviour
	{
		public Image Icon;
		public Text Header;
		public Text Description;
		public Text Value;

		/// <summary>
		/// Space added above and below the value text when the height follows it.
		/// </summary>
		[SerializeField] private float _padding = 8f;

		/// <summary>
		/// Makes the element as tall as its value text's lines, for plain-text widgets whose text
		/// length varies.
		/// </summary>
		public void AlignTextHeight()
		{
			if (Value == null)
			{
				return;
			}
			var lines = string.IsNullOrEmpty(Value.text) ? 1 : Value.text.Split('\n').Length;
			var rect = (RectTransform) transform;
			rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lines * Value.fontSize * 1.2f + _padding * 2f);
		}
	}
}
