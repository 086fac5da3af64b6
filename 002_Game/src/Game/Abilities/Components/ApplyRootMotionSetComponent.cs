/*
 * While the ability runs on the locally controlled actor, sets the animation controller's ground
 * root-motion flag to a configured value on activate. It writes the opposite value on deactivate.
 */
using Game.AnimActor;
using Game.Common;
using Scripts.Utils;
using UnityEngine;

namespace Game.Abilities.Components
{
	public class ApplyRootMotionSetComponent : AbilityComponent
	{
		[SerializeField, Tooltip("Applies the selected state on activate and the opposite on deactivate")]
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
				_animationController.GroundApplyRootMotion = _rootMotionState;
			}
		}

		public override void Deactivate()
		{
			if (_ability.ActorNetwork.IsLocalControlled())
			{
				// The flag ends as the inverse of _rootMotionState, not whatever value it held
				// before activation.
				_animationController.GroundApplyRootMotion = !_rootMotionState;
			}
		}
	}
}
