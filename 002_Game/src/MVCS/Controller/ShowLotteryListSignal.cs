using strange.extensions.signal.impl;

namespace MVCS.Controller
{
	/// <summary>
	/// Asks for the list of the running lotteries.
	/// </summary>
	public class ShowLotteryListSignal : Signal
	{}
}
