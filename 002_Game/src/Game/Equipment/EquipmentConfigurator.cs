using System;
using Game.Common;
using Game.Core;
using Game.Resource;
using Scripts.Utils;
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

		/// <summary>
		/// Builds the equipment at once from its prefab (gamePrefab); null if there is none.
		/// </summary>
		public GameObject Make()
		{
			return Build(Core.ApplicationContext.ResourcesService.Load(gamePrefab) as GameObject);
		}

		/// <summary>
		/// Loads the prefab in the background for the owner object and builds the equipment from it;
		/// onMade gets null if there is no prefab, and nothing once the holder is released.
		/// </summary>
		public void MakeAsync(MechResourceHolder holder, Action<GameObject> onMade, GameObject owner)
		{
			Core.ApplicationContext.ResourcesService.LoadAsync(gamePrefab, prefab =>
			{
				if (holder.SafeCheck())
				{
					onMade(Build(prefab as GameObject));
				}
			}, owner);
		}

		/// <summary>
		/// A copy of the prefab patched by this configurator, which moves under it.
		/// </summary>
		private GameObject Build(GameObject prefab)
		{
			if (prefab == null)
			{
				Debug.LogErrorFormat("[EquipmentConfigurator] {0}: no prefab '{1}'", id, gamePrefab);
				gameObject.SafeDestroy();
				return null;
			}
			var result = Instantiate(prefab);
			Process(result);
			return result;
		}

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
