using UnityEngine;

namespace Game.AnimActor
{
	/// <summary>
	/// Drives the actor's animator. Root motion follows the ground setting unless an ability
	/// overrides it; clearing the override hands it back.
	/// </summary>
	public class AnimationController : MonoBehaviour
	{
		[SerializeField]
		private Animator _animator;
		[SerializeField]
		private bool _groundApplyRootMotion;

		private bool? _abilityApplyPhysRootMotion;

		public bool GroundApplyRootMotion
		{
			get { return _groundApplyRootMotion; }
			set
			{
				_groundApplyRootMotion = value;
				UpdateRootMotion();
			}
		}

		public bool? AbilityApplyPhysRootMotion
		{
			get { return _abilityApplyPhysRootMotion; }
			set
			{
				_abilityApplyPhysRootMotion = value;
				UpdateRootMotion();
			}
		}

		private void UpdateRootMotion()
		{
			if (_animator != null)
			{
				_animator.applyRootMotion = _abilityApplyPhysRootMotion ?? _groundApplyRootMotion;
			}
		}
	}
}
