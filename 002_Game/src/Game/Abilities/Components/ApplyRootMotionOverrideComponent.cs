/*
 * While the ability is active on the locally controlled actor, forces the animation controller's
 * ability root-motion override to a configured value. It clears the override on deactivate; Init
 * must run first to find the controller.
 */
using Game.AnimActor;
using Game.Common;
using Scripts.Utils;
using UnityEngine;

namespace Game.Abilities.Components
{
	public class ApplyRootMotionOverrideComponent : AbilityComponent
	{
		[SerializeField, Tooltip("Overrides with the selected state on activate and stops doing it on deactivate")]
		private bool _rootMotionState;

		private AnimationController _animationController;

		public override void Init(NetworkAbilityCustomizable ability)
		{
			base.Init(ability);

			_animationController = Iface.FindIface<AnimationController>(_ability.actor);
		}

		public override void Activate()
		{
			if (_ability.ActorNetwork.IsLocalControlled())
			{
				_animationController.AbilityApplyPhysRootMotion = _rootMotionState;
			}
		}

		public override void Deactivate()
		{
			if (_ability.ActorNetwork.IsLocalControlled())
			{
				// Null is written instead of the opposite state, so the override is removed rather
				// than inverted.
				_animationController.AbilityApplyPhysRootMotion = null;
			}
		}
	}
}
