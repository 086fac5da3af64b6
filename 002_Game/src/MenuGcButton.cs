/*
 * Menu button wrapper that exposes its label text and visibility. Reading the label returns null
 * when no text field is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGcButton : MonoBehaviour 
{
	[SerializeField]
	private Text _textField;

	private void Awake()
	{
	}

	public string TextLabel
	{
		get
		{
			return _textField != null ? _textField.text : null;
		}
		set
		{
			_textField.text = value;
		}
	}

	public void SetActive(bool active)
	{
		gameObject.SetActive (active);
	}
}
