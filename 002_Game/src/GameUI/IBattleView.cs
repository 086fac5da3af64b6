using System;

namespace GameUI
{
	/// <summary>
	/// A panel of the battle HUD that the BattleViewsNavigator shows and hides.
	/// </summary>
	public interface IBattleView
	{
		/// <summary>
		/// Raised each time the view is shown.
		/// </summary>
		event EventHandler OnShowed;

		/// <summary>
		/// Raised after the view was shown or hidden.
		/// </summary>
		event Action<IBattleView> VisibilityChanged;

		bool IsShown { get; }

		void Show();

		void Hide();

		/// <summary>
		/// The view has come to the front (its presenter has filled it).
		/// </summary>
		void DidEnterForeground();

		/// <summary>
		/// The device's back button while the view is the front one.
		/// </summary>
		void HandleBackClick();
	}
}
