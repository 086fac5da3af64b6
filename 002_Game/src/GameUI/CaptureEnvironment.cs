using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The offscreen stage (camera, light, backdrop) a preview capture is made in; setups spawn a
	/// copy of it away from the scene.
	/// </summary>
	public class CaptureEnvironment : MonoBehaviour
	{
	}
}
