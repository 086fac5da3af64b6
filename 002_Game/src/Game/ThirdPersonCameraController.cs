using UnityEngine;

namespace Game
{
	/// <summary>
	/// Follows a bound transform from behind: each frame the camera moves to the bound point plus
	/// the offset turned by the bound transform's rotation, and looks at the bound point.
	/// </summary>
	public class ThirdPersonCameraController : CameraController
	{
		public Transform bindTransform { get; set; }

		public Vector3 bindOffset { get; set; }

		void LateUpdate()
		{
			if (bindTransform == null)
			{
				return;
			}
			var target = bindTransform.position;
			transform.position = target + bindTransform.rotation * bindOffset;
			transform.LookAt(target);
		}
	}
}
