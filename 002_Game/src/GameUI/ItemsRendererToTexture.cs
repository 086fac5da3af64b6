using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Draws the items under it (an envelope, a chest) through its camera into a texture that a UI
	/// raw image shows; the image is handed in as uiTexSprite by whoever places the items.
	/// </summary>
	public class ItemsRendererToTexture : MonoBehaviour
	{
		[SerializeField]
		private Camera _camera;

		/// <summary>
		/// The raw image that shows the camera's texture.
		/// </summary>
		public RawImage uiTexSprite;

		private void LateUpdate()
		{
			if (uiTexSprite != null && _camera != null)
				uiTexSprite.texture = _camera.targetTexture;
		}
	}
}
