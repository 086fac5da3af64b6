/*
 * Adds ComplexId to mech, equipment and module balance records, each building its id from the
 * record's type id, level and rank through AbstractFullInfo.FullClassId.
 */
using BattleMechs.Client.Message.balance;
using Game.Resource;

namespace Game.Core.Balance
{
	public static class Extensions
	{
		public static string ComplexId(this MechBalance balance)
		{
			return AbstractFullInfo.FullClassId(balance.TypeId, balance.Level, balance.Rank);
		}

		public static string ComplexId(this EquipBalance balance)
		{
			return AbstractFullInfo.FullClassId(balance.TypeId, balance.Level, balance.Rank);
		}

		public static string ComplexId(this ModuleBalance balance)
		{
			return AbstractFullInfo.FullClassId(balance.TypeId, balance.Level, balance.Rank);
		}

	}
}
