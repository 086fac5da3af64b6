using System;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// The debug overlay's speed panel, which GameplayDebugUiManager shows and hides; it tells its
	/// holder when it is destroyed.
	/// </summary>
	public class SpeedView : MonoBehaviour, IGameplayDebugView
	{
		/// <summary>
		/// Called once when the view is destroyed.
		/// </summary>
		public Action onDestroy;

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		private void OnDestroy()
		{
			var handler = onDestroy;
			onDestroy = null;
			if (handler != null)
				handler();
		}
	}
}
