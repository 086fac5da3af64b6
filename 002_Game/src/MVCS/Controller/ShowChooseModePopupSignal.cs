using strange.extensions.signal.impl;

namespace MVCS.Controller
{
	/// <summary>
	/// Asks for the popup that chooses the mode queue before a battle: whether it opens for a squad,
	/// and the analytics source of the way into battle.
	/// </summary>
	public class ShowChooseModePopupSignal : Signal<bool, string>
	{}
}
