// Stands in for Unity's Camera: a perspective projection for point conversions; rendering only clears its target.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public RenderTexture targetTexture { get; set; }
		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera camera in FindObjectsOfType(typeof(Camera)))
				{
					if (camera.CompareTag("MainCamera"))
						return camera;
				}
				return null;
			}
		}

		public int pixelWidth
		{
			get { return targetTexture != null ? targetTexture.width : Screen.width; }
		}

		public int pixelHeight
		{
			get { return targetTexture != null ? targetTexture.height : Screen.height; }
		}

		public float aspect
		{
			get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
		}

		private float HalfHeight
		{
			get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		/// <summary>A world point in viewport space: (0,0) bottom left, (1,1) top right, z the distance in front.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(local.z) < 1E-06f)
				return new Vector3(0.5f, 0.5f, local.z);
			float x = local.x / (local.z * HalfHeight * aspect);
			float y = local.y / (local.z * HalfHeight);
			return new Vector3((x + 1f) * 0.5f, (y + 1f) * 0.5f, local.z);
		}

		/// <summary>The ray from the camera through a screen point (pixels), starting on the near plane.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float vx = pixelWidth > 0 ? position.x / pixelWidth : 0.5f;
			float vy = pixelHeight > 0 ? position.y / pixelHeight : 0.5f;
			var local = new Vector3((vx * 2f - 1f) * HalfHeight * aspect, (vy * 2f - 1f) * HalfHeight, 1f);
			var direction = transform.rotation * local;
			return new Ray(transform.position + direction * nearClipPlane, direction);
		}

		/// <summary>Nothing is drawn; a target texture is cleared to the background color when the camera clears to a color.</summary>
		public void Render()
		{
			if (targetTexture != null && clearFlags == CameraClearFlags.SolidColor)
				targetTexture.Fill(backgroundColor);
		}
	}
}
