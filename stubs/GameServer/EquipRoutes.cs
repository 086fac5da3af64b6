// Stands in for the game server's balance and garage as the equip screens read them.
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.balance;

namespace GameServer
{
	public sealed partial class Server
	{
		/// <summary>
		/// The balance the server sends (balance/actual), e.g. the mechs' slot flags.
		/// </summary>
		public BalanceMessage Balance
		{
			get { return _routes.Data.Balance; }
		}

		/// <summary>
		/// The garage the server sends with its custom parameters (serverBalanceDataEnabled).
		/// </summary>
		public GarageMessage Garage
		{
			get { return _routes.Data.Garage; }
		}
	}
}
