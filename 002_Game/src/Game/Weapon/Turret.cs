using Game.Actor;
using Game.Common;
using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// A turret that turns, level and at _rotationSpeed degrees a second, toward its actor's
	/// target; currentDirection is where it points.
	/// </summary>
	public class Turret : MonoBehaviour, IAimingController
	{
		[SerializeField]
		private float _rotationSpeed = 90f;

		private ITargetController _targetController;

		public Vector3 currentDirection
		{
			get { return transform.forward; }
		}

		private void Update()
		{
			if (_targetController == null)
			{
				_targetController = Iface.FindIface<ITargetController>(Iface.FindIface<IActor>(transform.root.gameObject));
			}

			if (_targetController == null || _targetController.Target == null)
			{
				return;
			}

			var toTarget = _targetController.Target.AimPoint - transform.position;
			toTarget.y = 0f;
			if (toTarget.sqrMagnitude > 0f)
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(toTarget),
					_rotationSpeed * Time.deltaTime);
			}
		}
	}
}
