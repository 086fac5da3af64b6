using System;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The frame a Window is shown in (background, show and hide). It puts itself on the
	/// DialogManager's stack while it exists.
	/// </summary>
	public class DialogBehaviour : MonoBehaviour
	{
		/// <summary>
		/// The window this frame shows.
		/// </summary>
		public Window ParentWindow { get; private set; }

		/// <summary>
		/// Takes the window in as its child, goes on the dialog stack and shows the window.
		/// </summary>
		public void SetParentWindow(Window window)
		{
			ParentWindow = window;
			window.SetBehaviour(this);
			var manager = FindObjectOfType<DialogManager>();
			if (manager != null)
			{
				transform.SetParent(manager.transform, false);
				manager.Register(this);
			}
			if (window.transform != transform)
				window.transform.SetParent(transform, false);
			gameObject.SetActive(true);
			window.gameObject.SetActive(true);
			window.OnShow();
			window.OnStateUpdateToShown();
		}

		/// <summary>
		/// Hides the window and leaves the dialog stack; onHidden runs after.
		/// </summary>
		public void Hide(Action onHidden)
		{
			if (ParentWindow != null)
				ParentWindow.OnHide();
			Leave();
			gameObject.SetActive(false);
			if (onHidden != null)
				onHidden();
		}

		private void OnDestroy()
		{
			Leave();
		}

		private void Leave()
		{
			var manager = FindObjectOfType<DialogManager>();
			if (manager != null)
				manager.Unregister(this);
		}
	}
}
