/*
 * Base command that receives the command binder by injection.
 */
using Zenject;

namespace Solvovel.App.MVCS.Commands
{
	public abstract class Command : ICommand
	{
		[Inject]
		protected ICommandBinder _commandBinder { get; set; }

		public abstract void Execute();
	}
}
