using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The place in a 3D hangar scene where a mech stands (the workshop scene names its own).
	/// </summary>
	public class Garage3DSlot : MonoBehaviour
	{
	}
}
