/*
 * Adds start and max-range colors for lasers and, after the base patch, passes itself to the
 * weapon when it is a laser.
 */
using UnityEngine;

namespace Game.Equipment {
	public class LaserConfigurator : EquipmentConfigurator {
		[Header("Laser")]
		public Color32 StartColor;
		public Color32 MaxRangeColor;

		protected override void PatchWeapon(Weapon.Weapon weapon) {
			base.PatchWeapon(weapon);
			var laser = weapon as Weapon.Laser;
			if (laser != null) {
				laser.Apply(this);
			}
		}

		public override void UpdateFromExternal(GameObject prefab) {
			//Not implemted for laser
		}
	}

}
