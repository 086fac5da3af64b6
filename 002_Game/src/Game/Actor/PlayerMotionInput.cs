using Game.Common;
using Game.Core;
using UnityEngine;

namespace Game.Actor
{
	/// <summary>
	/// The battle HUD's move control: each frame the match's input (MatchContext.InputBroker's
	/// Horizontal and Vertical axes, the stick) walks the player's live mech, forward and right as
	/// the main camera looks; a stick let go stops it.
	/// </summary>
	public class PlayerMotionInput : MonoBehaviour
	{
		private const float DeadZone = 0.1f;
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
	}
}
