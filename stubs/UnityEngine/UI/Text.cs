// Stands in for Unity's UI Text: keeps its text, alignment and font size; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField]
		private string _text = string.Empty;
		[SerializeField]
		private TextAnchor _alignment = TextAnchor.UpperLeft;
		[SerializeField]
		private int _fontSize = 14;

		/// <summary>The text shown; null is kept as an empty string.</summary>
		public virtual string text
		{
			get { return _text; }
			set { _text = value ?? string.Empty; }
		}

		public TextAnchor alignment
		{
			get { return _alignment; }
			set { _alignment = value; }
		}

		public int fontSize
		{
			get { return _fontSize; }
			set { _fontSize = value; }
		}
	}
}
