/*
 * Replaces a UI Text's content once with its localized string, using the authored text as the key,
 * then removes this component.
 */
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI
{
	[AddComponentMenu("Game/UI/Localization/Text Localization")]
	public class TextLocalization : MonoBehaviour
	{
		private void Awake()
		{
			var txt = this.GetComponent<Text>();
			txt.text = Localization.Localization.GetText(txt.text);
			Destroy(this);
		}
	}
}
