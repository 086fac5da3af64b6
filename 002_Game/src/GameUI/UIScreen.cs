using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A whole screen of the menu (hangar, bank, squad ...). The ScreensManager shows one at a time;
	/// a screen shows, hides, activates and deactivates its parts with itself.
	/// </summary>
	public class UIScreen : BaseUIScreenPart
	{
		[SerializeField]
		private ScreensManager.Screens _screenType;

		/// <summary>
		/// A screen whose mediator reads its data once, when it is made: left, it is loaded anew,
		/// so it shows what changed meanwhile.
		/// </summary>
		[SerializeField]
		private bool _loadAnew;

		protected readonly List<BaseUIScreenPart> _childParts = new List<BaseUIScreenPart>();
		private Dictionary<string, string> _payload;

		public bool LoadAnew
		{
			get { return _loadAnew; }
		}

		public ScreensManager.Screens ScreenType
		{
			get { return _screenType; }
			set { _screenType = value; }
		}

		/// <summary>
		/// Shows a screen through the scene's ScreensManager, with no parameters.
		/// </summary>
		public static void Show(ScreensManager.Screens screen)
		{
			Show(screen, null);
		}

		/// <summary>
		/// Shows a screen through the scene's ScreensManager; its parts are given the parameters
		/// through their SetPayload. Without a ScreensManager (no menu scene) nothing happens.
		/// </summary>
		public static void Show(ScreensManager.Screens screen, Dictionary<string, string> parameters)
		{
			var manager = UnityEngine.Object.FindObjectOfType<ScreensManager>();
			if (manager == null)
			{
				Debug.LogWarning("UIScreen.Show(" + screen + "): no ScreensManager");
				return;
			}
			manager.ShowScreen(screen, parameters);
		}

		/// <summary>
		/// Shows a screen with no parameters; the callers pass an empty string here.
		/// </summary>
		public static void Show(ScreensManager.Screens screen, object parameter)
		{
			Show(screen, parameter as Dictionary<string, string>);
		}

		/// <summary>
		/// Parts added here are activated, shown and hidden with the screen.
		/// </summary>
		public void AddChildPart(BaseUIScreenPart part)
		{
			if (part != null && !_childParts.Contains(part))
				_childParts.Add(part);
		}

		/// <summary>
		/// Activates the screen and the parts under it, handing them the screen's parameters. A part
		/// inside another part (a tab of a tabbed part) is that part's to show, not the screen's.
		/// </summary>
		public override void Activate()
		{
			base.Activate();
			foreach (var part in GetComponentsInChildren<BaseUIScreenPart>(true))
				if (part != this && OwnerOf(part) == this)
					AddChildPart(part);
			ActivateParts(_childParts.ToArray());
		}

		/// <summary>
		/// The nearest part above the part's object.
		/// </summary>
		private static BaseUIScreenPart OwnerOf(BaseUIScreenPart part)
		{
			for (Transform parent = part.transform.parent; parent != null; parent = parent.parent)
			{
				var owner = parent.GetComponent<BaseUIScreenPart>();
				if (owner != null)
					return owner;
			}
			return null;
		}

		public override void Deactivate()
		{
			base.Deactivate();
			DeactivateParts(_childParts.ToArray());
		}

		public override void OnScreenShowed()
		{
			base.OnScreenShowed();
			foreach (var part in _childParts)
				if (part != null)
					part.OnScreenShowed();
		}

		public override void Unsuspend()
		{
			base.Unsuspend();
			foreach (var part in _childParts)
				if (part != null)
					part.Unsuspend();
		}

		/// <summary>
		/// The back key goes to the previous screen.
		/// </summary>
		public virtual void OnBackPressed()
		{
			var manager = GetComponentInParent<ScreensManager>();
			if (manager != null)
				manager.ShowPrevScreen();
		}

		/// <summary>
		/// Set by the ScreensManager before it activates the screen.
		/// </summary>
		internal void SetPayload(Dictionary<string, string> payload)
		{
			_payload = payload;
		}

		protected override void StartShowAnimation(Action onFinallyShowed)
		{
			ShowParts(onFinallyShowed, _childParts.ToArray());
		}

		protected override void StartHideAnimation(Action onFinallyClosed, bool deactivateOnAnimationFinish = true)
		{
			HideParts(onFinallyClosed, deactivateOnAnimationFinish, _childParts.ToArray());
		}

		/// <summary>
		/// Activates the parts (null ones are skipped) and hands each the screen's parameters.
		/// </summary>
		protected void ActivateParts(params BaseUIScreenPart[] parts)
		{
			foreach (var part in parts)
			{
				if (part == null)
					continue;
				part.Activate();
				if (_payload != null)
					part.gameObject.SendMessage("SetPayload", _payload, SendMessageOptions.DontRequireReceiver);
			}
		}

		protected void DeactivateParts(params BaseUIScreenPart[] parts)
		{
			foreach (var part in parts)
				if (part != null)
					part.Deactivate();
		}

		/// <summary>
		/// Shows the parts; onFinallyShowed runs once the last of them has finished showing.
		/// </summary>
		protected void ShowParts(Action onFinallyShowed, params BaseUIScreenPart[] parts)
		{
			var waiting = new Countdown(parts, onFinallyShowed);
			foreach (var part in parts)
				if (part != null)
					part.Show(waiting.Tick);
		}

		/// <summary>
		/// Hides the parts; onFinallyClosed runs once the last of them has finished hiding.
		/// </summary>
		protected void HideParts(Action onFinallyClosed, bool deactivateOnAnimationFinish, params BaseUIScreenPart[] parts)
		{
			var waiting = new Countdown(parts, () =>
			{
				if (deactivateOnAnimationFinish)
					gameObject.SetActive(false);
				if (onFinallyClosed != null)
					onFinallyClosed();
			});
			foreach (var part in parts)
				if (part != null)
					part.Hide(waiting.Tick, deactivateOnAnimationFinish);
		}

		/// <summary>
		/// Runs its action when every non-null part has ticked (at once when there is none).
		/// </summary>
		private class Countdown
		{
			private int _left;
			private readonly Action _onDone;

			public Countdown(BaseUIScreenPart[] parts, Action onDone)
			{
				_onDone = onDone;
				foreach (var part in parts)
					if (part != null)
						_left++;
				if (_left == 0)
					Done();
			}

			public void Tick()
			{
				if (_left > 0 && --_left == 0)
					Done();
			}

			private void Done()
			{
				if (_onDone != null)
					_onDone();
			}
		}
	}
}
