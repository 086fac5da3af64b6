using UnityEngine;

namespace Game
{
	/// <summary>
	/// The battle camera's driver; the last one awoken is the instance the HUD reads.
	/// </summary>
	public class CameraController : MonoBehaviour
	{
		UnityEngine.Camera _camera;

		public static CameraController instance { get; private set; }

		public UnityEngine.Camera camera { get { return _camera; } }

		/// <summary>
		/// Where the camera is in the world now.
		/// </summary>
		public Vector3 cameraPosition { get { return transform.position; } }

		protected virtual void Awake()
		{
			_camera = GetComponent<UnityEngine.Camera>();
			instance = this;
		}

		protected virtual void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
