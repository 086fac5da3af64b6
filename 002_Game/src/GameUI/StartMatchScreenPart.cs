using System;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The play button that the hangar and the events screen share: a press tells the screens
	/// listening (onMatchStart) and opens the matchmaking screen.
	/// </summary>
	public class StartMatchScreenPart : BaseUIScreenPart
	{
		[SerializeField]
		private Button _playButton;

		/// <summary>
		/// Raised when the player presses play, before the matchmaking screen opens.
		/// </summary>
		public event Action onMatchStart;

		protected override void Awake()
		{
			base.Awake();
			if (_playButton != null)
				_playButton.onClick.AddListener(OnPlayButtonClick);
		}

		public void OnPlayButtonClick()
		{
			onMatchStart.SafeInvoke();
			UIScreen.Show(ScreensManager.Screens.Matchmaking);
		}
	}
}
