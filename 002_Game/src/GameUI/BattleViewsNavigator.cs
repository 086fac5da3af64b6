using System;
using System.Collections.Generic;
using Game.Core;

namespace GameUI
{
	/// <summary>
	/// The battle HUD's panels (MatchContext.BattleViewsNavigator): the views register themselves,
	/// the navigator keeps the shown ones in the order they appeared, tells who appears and
	/// disappears, and hands the back button to the front one.
	/// </summary>
	public class BattleViewsNavigator : Service
	{
		private readonly List<IBattleView> _views = new List<IBattleView>();
		private readonly List<IBattleView> _shown = new List<IBattleView>();

		public event Action<IBattleView> OnViewAppeared;

		public event Action<IBattleView> OnViewDisappeared;

		/// <summary>
		/// The view shown last and still shown, or null.
		/// </summary>
		public IBattleView FrontView
		{
			get { return _shown.Count > 0 ? _shown[_shown.Count - 1] : null; }
		}

		public void Register(IBattleView view)
		{
			if (_views.Contains(view))
			{
				return;
			}

			_views.Add(view);
			view.VisibilityChanged += VisibilityChanged;
			if (view.IsShown)
			{
				_shown.Add(view);
			}
		}

		public void Unregister(IBattleView view)
		{
			if (_views.Remove(view))
			{
				view.VisibilityChanged -= VisibilityChanged;
				_shown.Remove(view);
			}
		}

		/// <summary>
		/// The back button goes to the front view; false when no view is shown.
		/// </summary>
		public bool HandleBackClick()
		{
			var front = FrontView;
			if (front == null)
			{
				return false;
			}

			front.HandleBackClick();
			return true;
		}

		public override void End()
		{
			foreach (var view in _views)
			{
				view.VisibilityChanged -= VisibilityChanged;
			}
			_views.Clear();
			_shown.Clear();
		}

		private void VisibilityChanged(IBattleView view)
		{
			if (view.IsShown)
			{
				_shown.Remove(view);
				_shown.Add(view);
				if (OnViewAppeared != null)
				{
					OnViewAppeared(view);
				}
			}
			else if (_shown.Remove(view))
			{
				if (OnViewDisappeared != null)
				{
					OnViewDisappeared(view);
				}
			}
		}
	}
}
