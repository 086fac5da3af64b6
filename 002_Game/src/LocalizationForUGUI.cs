using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts the text of a localization key into the UGUI Text beside it, on Start and whenever the
/// key changes.
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizationForUGUI : MonoBehaviour
{
	[SerializeField]
	private string _key;

	public string Key
	{
		get { return _key; }
		set
		{
			_key = value;
			Apply();
		}
	}

	protected virtual void Start()
	{
		Apply();
	}

	protected virtual void Apply()
	{
		if (!string.IsNullOrEmpty(_key))
		{
			GetComponent<Text>().text = Localization.GetText(_key);
		}
	}
}
