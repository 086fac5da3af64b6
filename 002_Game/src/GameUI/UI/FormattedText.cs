using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI.UI
{
	/// <summary>
	/// A label whose text, as set in the editor, is a format (or the localization key of one) that
	/// Apply fills with values.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class FormattedText : MonoBehaviour
	{
		private Text _text;
		private string _format;

		public void Apply(params object[] args)
		{
			if (_text == null)
			{
				_text = GetComponent<Text>();
				_format = _text.text;
			}

			_text.text = Localization.GetFormattedText(_format, args);
		}
	}
}
