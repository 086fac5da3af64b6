/*
 * Damages the ability's own actor when the ability deactivates, using the weapon-derived damage
 * and a fresh process id. It does nothing when the actor has no damage controller or is already
 * destructed.
 */
using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Abilities.Components.Damage
{
	public class SelfDamageComponent : DamageComponent
	{
		private IDamageController _actorDamageController;
		
		public override void Init(NetworkAbilityCustomizable ability)
		{
			base.Init(ability);

			_actorDamageController = Iface.FindIface<IDamageController>(ability.actor);
		}

		public override void Activate()
		{
		}

		public override void Deactivate()
		{
			if (_actorDamageController == null || _actorDamageController.isDestructed)
				return;
			
			Boom(_actorDamageController, DamageController.GenDamageProcessId());
		}
	}
}
