using BattleMechs.Client.Message;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
	/// <summary>
	/// Carries a failed squad request's status, error code and message to the squad error popup.
	/// </summary>
	public class ShowSquadErrorSignal : Signal<int, ResponseError, ErrorMessage>
	{
	}
}
