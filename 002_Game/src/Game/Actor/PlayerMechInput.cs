using Game.Common;
using Game.Core;
using Game.Weapon;
using UnityEngine;

namespace Game.Actor
{
	/// <summary>
	/// The battle HUD's controls of the player's live mech, read each frame from the match's input
	/// (MatchContext.InputBroker): the stick (Horizontal and Vertical axes) walks it, forward and
	/// right as the main camera looks, and a stick let go stops it; FireAll held fires each of its
	/// idle weapons.
	/// </summary>
	public class PlayerMechInput : MonoBehaviour
	{
		private const float DeadZone = 0.1f;
		/// <summary>
		/// FireAll counts as held above it, as InputBroker's axis edges do.
		/// </summary>
		private const float FireThreshold = 0.5f;
		private const float MoveDamping = 7.5f;

		private bool _moving;

		private void Update()
		{
			var input = MatchContext.InputBroker;
			var actor = PlayerActor.instance;
			var motion = actor != null && actor.actorState == ActorState.Active ? Iface.FindIface<IMotion>(actor) : null;
			if (input == null || motion == null)
			{
				_moving = false;
				return;
			}

			if (input.GetAxis(ACode.FireAll) > FireThreshold)
			{
				Fire(actor as Component);
			}

			float sideways = input.GetAxis(ACode.Horizontal), ahead = input.GetAxis(ACode.Vertical);
			var push = Mathf.Sqrt(sideways * sideways + ahead * ahead);
			if (push < DeadZone)
			{
				if (_moving)
				{
					_moving = false;
					motion.speedFactor = 0f;
				}
				return;
			}

			var forward = Vector3.forward;
			var camera = Camera.main;
			if (camera != null)
			{
				forward = camera.transform.forward;
				forward.y = 0f;
				forward = forward.sqrMagnitude > 0f ? forward.normalized : Vector3.forward;
			}
			var right = Vector3.Cross(Vector3.up, forward);

			_moving = true;
			motion.Move((forward * ahead + right * sideways).normalized, Mathf.Min(push, 1f), MoveDamping);
		}

		/// <summary>
		/// Each weapon not already shooting takes a shot (at the locked target, as it aims).
		/// </summary>
		private static void Fire(Component mech)
		{
			if (mech == null)
			{
				return;
			}

			foreach (var weapon in mech.GetComponentsInChildren<ShootingWeapon>())
			{
				if (weapon.scheduledShotCount == 0)
				{
					weapon.scheduledShotCount = 1;
				}
			}
		}
	}
}
