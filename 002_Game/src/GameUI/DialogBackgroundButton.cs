using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A button of the dialog stack's debug view (DialogStackDebugView): it names its dialog, and a
	/// click shows the texture the dialog was opened over.
	/// </summary>
	[RequireComponent(typeof(Button))]
	public class DialogBackgroundButton : MonoBehaviour
	{
		private DialogInfo _info;
		private RawImage _texture;

		public void SetDialogInfo(DialogInfo info, RawImage texture)
		{
			_info = info;
			_texture = texture;
			var label = GetComponentInChildren<Text>();
			if (label != null && info.Dialog != null)
			{
				label.text = info.Dialog.name;
			}
			GetComponent<Button>().onClick.AddListener(ShowBackground);
		}

		private void ShowBackground()
		{
			if (_texture != null)
			{
				_texture.texture = _info.BackgroundTexture;
			}
		}
	}
}
