using UnityEngine;

namespace Game.Shadows
{
	/// <summary>
	/// Marks the light whose shadows a camera's CameraShadows draws; it sits on the light's object.
	/// </summary>
	public class ShadowCollector : MonoBehaviour
	{
	}
}
