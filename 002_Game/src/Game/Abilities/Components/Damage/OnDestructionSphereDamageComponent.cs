/*
 * Makes the sphere damage fire when the actor is destroyed instead of on deactivation. Init
 * subscribes to the destruction event of the actor's damage controller, Activate and Deactivate do
 * nothing, and the handler calls Damage only if the ability and its actor still exist. OnDestroy
 * removes the subscription.
 */
using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Abilities.Components.Damage
{
	public class OnDestructionSphereDamageComponent : SphereDamageComponent
	{
		private IDamageController _actorDamageController;
		
		public override void Init(NetworkAbilityCustomizable ability)
		{
			base.Init(ability);
            
			_actorDamageController = Iface.FindIface<IDamageController>(ability.actor);
			_actorDamageController.DestructedEvent += OnActorDestructed;
		}

		public override void Activate()
		{
		}

		public override void Deactivate()
		{
		}
		
		private void OnActorDestructed(IDamageController damageController, DamageInfo damageInfo)
		{
			// Casting to MonoBehaviour makes the null check use Unity's destroyed-object
			// comparison.
			if ((_ability == null) || (_ability.actor as MonoBehaviour == null))
				return;

			Damage();
		}

		private void OnDestroy()
		{
			if (_actorDamageController != null)
			{
				_actorDamageController.DestructedEvent -= OnActorDestructed;
			}
		}
	}
}
