/*
 * Spins its transform every frame around _axis at _speed degrees per second, in self or world
 * space.
 */
using UnityEngine;

namespace Game.Effects
{
	public class Rotator : MonoBehaviour
	{
		[SerializeField] private float _speed;
		[SerializeField] private Vector3 _axis = Vector3.up;
		[SerializeField] private Space _space = Space.Self;

		private void LateUpdate()
		{
			transform.Rotate(_axis, Time.deltaTime * _speed, _space);
		}
	}
}
