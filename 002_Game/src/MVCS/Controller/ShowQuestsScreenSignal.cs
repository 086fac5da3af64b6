using strange.extensions.signal.impl;

namespace MVCS.Controller
{
	/// <summary>
	/// Asks for the quests screen, opened on the given tab (BONUS, DAILY, CLAN ...).
	/// </summary>
	public class ShowQuestsScreenSignal : Signal<string>
	{}
}
