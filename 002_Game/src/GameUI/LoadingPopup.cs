using System.Collections;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The loading splash over the UI while a request runs. Shown not immediately, it appears only
	/// if it is still wanted after a short delay, so quick requests don't flash it.
	/// </summary>
	public class LoadingPopup : MonoBehaviour
	{
		private const string PrefabPath = "UI/Popups/LoadingPopup";
		private const float ShowDelay = 0.5f;

		private Coroutine _delayedShow;

		/// <summary>
		/// Instantiates the splash, hidden.
		/// </summary>
		public static LoadingPopup Create()
		{
			var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<LoadingPopup>();
			popup.gameObject.SetActive(false);
			return popup;
		}

		public void Show(bool showImmediately)
		{
			gameObject.SetActive(true);
			StopDelayedShow();
			if (!showImmediately)
				_delayedShow = StartCoroutine(ShowAfterDelay());
			else
				SetVisible(true);
		}

		public void Hide()
		{
			StopDelayedShow();
			gameObject.SetActive(false);
		}

		private IEnumerator ShowAfterDelay()
		{
			SetVisible(false);
			yield return new WaitForSecondsRealtime(ShowDelay);
			_delayedShow = null;
			SetVisible(true);
		}

		private void StopDelayedShow()
		{
			if (_delayedShow != null)
				StopCoroutine(_delayedShow);
			_delayedShow = null;
		}

		/// <summary>
		/// The splash's children are its picture; the object itself stays active to block input.
		/// </summary>
		private void SetVisible(bool visible)
		{
			foreach (Transform child in transform)
				child.gameObject.SetActive(visible);
		}
	}
}
