using Game.Common;
using UnityEngine;

namespace Game.Equipment
{
	/// <summary>
	/// Configurator of an equipment prefab: its inspector values are the equipment's stats for the
	/// shop screens, and the weapons of the loaded prefab take its damage.
	/// </summary>
	public class EquipmentConfigurator : Configurator
	{
		[Header("Weapon")]
		public float damage;
		public int projectilesCount = 1;
		public float reloadTime;
		public float maxRange;

		protected override void Patch(ref GameObject result)
		{
			var equipment = Iface.FindIface<IEquipment>(result);
			if (equipment == null)
			{
				return;
			}
			for (var i = 0; i < equipment.components.count; i++)
			{
				var weapon = equipment.components[i] as Weapon.Weapon;
				if (weapon != null)
				{
					PatchWeapon(weapon);
				}
			}
		}

		protected virtual void PatchWeapon(Weapon.Weapon weapon)
		{
			weapon.Damage = damage;
		}

		/// <summary>
		/// The weapons under this configurator take the server balance of its id ("type#level#rank").
		/// </summary>
		public override void TryUpdateFromServerBalance()
		{
			string typeId;
			int level;
			int rank;
			Core.Balance.ServerBalanceService.ParseComplexId(id, out typeId, out level, out rank);
			var balance = Core.ApplicationContext.ServerBalanceService.GetEquipData(typeId, level, rank);
			foreach (var weapon in GetComponents<Weapon.Weapon>())
			{
				weapon.ApplyBalance(balance);
			}
		}
	}
}
