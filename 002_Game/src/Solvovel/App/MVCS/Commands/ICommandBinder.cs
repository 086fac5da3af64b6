using strange.extensions.signal.impl;

namespace Solvovel.App.MVCS.Commands
{
	/// <summary>
	/// Binds a signal type to a command type: each dispatch of the signal runs a new command.
	/// </summary>
	public interface ICommandBinder
	{
		void Bind<TSignalType, TCommandType>() where TSignalType : BaseSignal where TCommandType : ICommand;
	}
}
