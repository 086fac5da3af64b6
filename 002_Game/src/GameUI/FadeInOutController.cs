using System;
using System.Collections;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A full-screen overlay that covers a change of content: freeze (block input), fade out to the
	/// overlay, change, fade back in. The overlay's object is active only while it is in use.
	/// </summary>
	[RequireComponent(typeof(CanvasGroup))]
	public class FadeInOutController : MonoBehaviour
	{
		[SerializeField]
		private float _fadeTime = 0.25f;

		private CanvasGroup Group
		{
			get { return GetComponent<CanvasGroup>(); }
		}

		/// <summary>
		/// Puts up the transparent overlay, which blocks input, and waits for the frame to end.
		/// </summary>
		public IEnumerator FreezeScreen()
		{
			gameObject.SetActive(true);
			Group.alpha = 0f;
			Group.blocksRaycasts = true;
			yield return new WaitForEndOfFrame();
		}

		/// <summary>
		/// Fades the overlay in over the screen; onFadedOut runs once it covers the screen.
		/// </summary>
		public void StartFadeOut(Action onFadedOut)
		{
			gameObject.SetActive(true);
			Group.blocksRaycasts = true;
			StopAllCoroutines();
			StartCoroutine(Fade(1f, onFadedOut));
		}

		/// <summary>
		/// Fades the overlay away, then takes it down; onFadedIn runs at the end.
		/// </summary>
		public void StartFadeIn(Action onFadedIn)
		{
			gameObject.SetActive(true);
			StopAllCoroutines();
			StartCoroutine(Fade(0f, () =>
			{
				gameObject.SetActive(false);
				if (onFadedIn != null)
					onFadedIn();
			}));
		}

		private IEnumerator Fade(float target, Action onDone)
		{
			var start = Group.alpha;
			for (var t = 0f; t < _fadeTime; t += Time.unscaledDeltaTime)
			{
				Group.alpha = Mathf.Lerp(start, target, t / _fadeTime);
				yield return null;
			}
			Group.alpha = target;
			if (onDone != null)
				onDone();
		}
	}
}
