using Game.Actor;
using UnityEngine;

/// <summary>
/// The mech's body in physics: its rigidbody, and whether ground lies within a short ray below it.
/// </summary>
public class MechDynamics : BehaviourActorComponent
{
	[SerializeField]
	private float _groundCheckOffset = 0.5f;
	[SerializeField]
	private float _groundCheckDistance = 0.7f;
	[SerializeField]
	private LayerMask _groundMask = -1;

	private Rigidbody _rigidbody;

	public Rigidbody rigidbody
	{
		get { return _rigidbody != null ? _rigidbody : (_rigidbody = GetComponent<Rigidbody>()); }
	}

	/// <summary>
	/// The ray starts _groundCheckOffset above the mech's position and reaches down
	/// _groundCheckDistance.
	/// </summary>
	public bool isGrounded
	{
		get
		{
			RaycastHit hit;
			return Physics.Raycast(transform.position + Vector3.up * _groundCheckOffset, -Vector3.up, out hit,
				_groundCheckDistance, _groundMask);
		}
	}
}
