using Game.Actor;
using Game.Common;
using Game.Weapon;
using UnityEngine;

/// <summary>
/// The second marker on the player's locked target (in the battle's world-space canvas): it stays
/// on the target's aim point.
/// </summary>
public class TargetDoubleMarkerUI : MonoBehaviour
{
	private void LateUpdate()
	{
		var controller = PlayerActor.instance != null ? Iface.FindIface<ITargetController>(PlayerActor.instance) : null;
		if (controller == null || controller.Target == null)
		{
			return;
		}
		transform.position = controller.Target.AimPoint;
	}
}
