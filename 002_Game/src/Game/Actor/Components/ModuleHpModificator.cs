using Game;
using Game.Core.Balance;
using BattleMechs.Client.Message.Battle.Stats;
using BattleMechs.Client.Message.balance; 

namespace Game.Actor.Components
{
	/// <summary>
	/// Моудль, который изменяет МАКСИМАЛЬНОЕ количество hp для меха. Например, Armor.
	/// </summary>
	public class ModuleHpModificator : 
		MechStatComponentAbstract, 
		IModuleBalanceDependant
	{
		public void ApplyBalance(ModuleBalance balance)
		{
			if( balance == null ) return;
            
			// Power 0.25 gives an HpMech multiplier of 1.25. A missing Power counts as 1, which
			// doubles max hp.
			var power = balance.Power != null ? (float) balance.Power : 1.0f;
			var newModificator = new MechStats(1.0f + power, 1.0f, 1.0f, 1.0f, 1.0f);
                
			// Пока нет актора, только запоминаем модификатор
			if( actor == null )
			{
				_mechStatsModificator = newModificator;

				return;
			}

			// Removing and re-adding makes the stats component recalculate twice, so Change is
			// raised twice.
			DeattachFromActor();

			_mechStatsModificator = newModificator;

			AttachToActor();
		}

	}
}
