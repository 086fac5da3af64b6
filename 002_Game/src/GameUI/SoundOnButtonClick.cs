using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Plays soundToPlay through UISoundsController whenever the button on its object is clicked.
	/// </summary>
	[RequireComponent(typeof(Button))]
	public class SoundOnButtonClick : MonoBehaviour
	{
		public UISounds soundToPlay = UISounds.Click;

		private void Awake()
		{
			GetComponent<Button>().onClick.AddListener(Play);
		}

		private void Play()
		{
			if (UISoundsController.instance != null)
				UISoundsController.instance.PlaySound(soundToPlay);
		}
	}
}
