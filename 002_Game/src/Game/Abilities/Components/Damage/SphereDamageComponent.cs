/*
 * On deactivation, damages each hitable found by a sphere overlap around the actor, with the
 * radius and layer mask taken from the equipped weapon.
 */
using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Abilities.Components.Damage
{
	public class SphereDamageComponent : DamageComponent
	{
		public override void Activate()
		{
		}

		public override void Deactivate()
		{
			Damage();
		}

		protected void Damage()
		{
			var pos = _ability.actor.position;
			var overlaps = Physics.OverlapSphere(pos, _maxRange, _layerMask);
			// One id per blast, so every target hit by it shares the same id.
			var damageProcessId = DamageController.GenDamageProcessId();
			
			foreach (var i in overlaps)
			{
				var hitable = Iface.FindIface<IHitable> (i.gameObject);

				if (hitable != null)
					Boom(hitable, damageProcessId);
			}
		}
	}
}
