using System;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A battle HUD panel: shown and hidden by activating its object; the navigator hears both.
	/// </summary>
	public class BattleView : MonoBehaviour, IBattleView
	{
		public event EventHandler OnShowed;

		/// <summary>
		/// Raised after the view was shown or hidden (the navigator keeps its stack by them).
		/// </summary>
		public event Action<IBattleView> VisibilityChanged;

		public bool IsShown
		{
			get { return gameObject.activeSelf; }
		}

		public virtual void Show()
		{
			gameObject.SetActive(true);
			if (VisibilityChanged != null)
			{
				VisibilityChanged(this);
			}
			if (OnShowed != null)
			{
				OnShowed(this, EventArgs.Empty);
			}
		}

		public virtual void Hide()
		{
			gameObject.SetActive(false);
			if (VisibilityChanged != null)
			{
				VisibilityChanged(this);
			}
		}

		public virtual void DidEnterForeground()
		{
			transform.SetAsLastSibling();
		}

		/// <summary>
		/// Back hides the view unless it says otherwise.
		/// </summary>
		public virtual void HandleBackClick()
		{
			Hide();
		}
	}
}
