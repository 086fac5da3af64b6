namespace Solvovel.App.MVCS.Commands
{
	/// <summary>
	/// A command built for each dispatch of the signal it is bound to.
	/// </summary>
	public interface ICommand
	{
		void Execute();
	}
}
