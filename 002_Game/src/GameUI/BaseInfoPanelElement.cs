using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// One row of an info panel: an icon and a text.
	/// </summary>
	public class BaseInfoPanelElement : MonoBehaviour
	{
		[SerializeField] protected Image _image;
		[SerializeField] protected Text _text;

		/// <summary>
		/// The row's text, as the clan lists name it.
		/// </summary>
		protected Text infoText
		{
			get { return _text; }
		}

		public void SetText(string text)
		{
			if (_text != null)
			{
				_text.text = text;
			}
		}

		public void SetImage(Sprite sprite)
		{
			if (_image != null)
			{
				_image.sprite = sprite;
			}
		}

		/// <summary>
		/// Loads the icon from Resources; a path with nothing behind it clears the icon.
		/// </summary>
		public void SetImage(string resourcePath)
		{
			SetImage(Resources.Load<Sprite>(resourcePath));
		}
	}
}
