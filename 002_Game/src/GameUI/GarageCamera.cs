using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The camera of a 3D hangar scene that looks at its mech slot (the workshop scene names its own).
	/// </summary>
	public class GarageCamera : MonoBehaviour
	{
	}
}
