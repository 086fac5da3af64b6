using BattleMechs.Client.Message;
using Solvovel.App.MVCS.Commands;
using Zenject;

namespace MVCS.Controller
{
	/// <summary>
	/// Shows the squad error popup for a failed squad request (ShowSquadErrorSignal).
	/// </summary>
	public class ShowSquadErrorCommand : ICommand
	{
		[Inject] private int _status;

		[Inject] private ResponseError _code;

		[Inject(Optional = true)] private ErrorMessage _message;

		public void Execute()
		{
			SquadNotificationPopup.CreateSquadError(_status, _code, _message);
		}
	}
}
