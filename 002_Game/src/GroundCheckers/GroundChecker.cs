using Game.Actor;
using UnityEngine;

namespace GroundCheckers
{
	/// <summary>
	/// Tells whether ground lies within _distance below its actor; two checkers with different
	/// distances tell leaving the ground from touching down.
	/// </summary>
	public class GroundChecker : MonoBehaviour
	{
		[SerializeField]
		private float _offset = 0.5f;
		[SerializeField]
		private float _distance = 0.7f;
		[SerializeField]
		private LayerMask _groundMask = -1;

		private IActor _actor;

		public bool Grounded
		{
			get
			{
				RaycastHit hit;
				return Physics.Raycast(_actor.position + Vector3.up * _offset, -Vector3.up, out hit, _distance, _groundMask);
			}
		}

		public void Init(IActor actor)
		{
			_actor = actor;
		}
	}
}
