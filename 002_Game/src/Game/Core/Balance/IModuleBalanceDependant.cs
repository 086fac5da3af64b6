using BattleMechs.Client.Message.balance;

namespace Game.Core.Balance
{
	/// <summary>
	/// A part of a module that takes the module's server balance; null when the server has none.
	/// </summary>
	public interface IModuleBalanceDependant
	{
		void ApplyBalance(ModuleBalance balance);
	}
}
