using System;
using Scripts.Utils;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A part of a screen (a panel, a list, a top line): activated and deactivated with its screen,
	/// shown and hidden through its show and hide animations.
	/// </summary>
	public class BaseUIScreenPart : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void Start()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		public virtual void Activate()
		{
			gameObject.SetActive(true);
		}

		public virtual void Deactivate()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Activates the part, runs its show actions, then its show animation; onFinallyShowed
		/// runs when the animation ends.
		/// </summary>
		public virtual void Show(Action onFinallyShowed)
		{
			gameObject.SetActive(true);
			OnShowActions();
			StartShowAnimation(onFinallyShowed);
		}

		/// <summary>
		/// Runs the hide actions, then the hide animation, which deactivates the part at its end
		/// unless told otherwise.
		/// </summary>
		public virtual void Hide(Action onFinallyClosed = null, bool deactivateOnAnimationFinish = true)
		{
			OnHideActions();
			StartHideAnimation(onFinallyClosed, deactivateOnAnimationFinish);
		}

		/// <summary>
		/// Called once the whole screen holding the part has been shown.
		/// </summary>
		public virtual void OnScreenShowed()
		{
		}

		/// <summary>
		/// Called when the application comes back from a pause while the part is on screen.
		/// </summary>
		public virtual void Unsuspend()
		{
		}

		protected virtual void OnShowActions()
		{
		}

		protected virtual void OnHideActions()
		{
		}

		/// <summary>
		/// No animation: the part is shown at once.
		/// </summary>
		protected virtual void StartShowAnimation(Action onFinallyShowed)
		{
			onFinallyShowed.SafeInvoke();
		}

		/// <summary>
		/// No animation: the part is hidden at once.
		/// </summary>
		protected virtual void StartHideAnimation(Action onFinallyClosed, bool deactivateOnAnimationFinish = true)
		{
			if (deactivateOnAnimationFinish)
				gameObject.SetActive(false);
			onFinallyClosed.SafeInvoke();
		}
	}
}
