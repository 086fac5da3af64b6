// Stands in for Unity's UI RawImage: keeps its texture; nothing is drawn.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		[SerializeField]
		private Texture _texture;

		public Texture texture
		{
			get { return _texture; }
			set { _texture = value; }
		}

		/// <summary>Sizes the rect to the texture's pixel size, independent of the parent (anchors joined).</summary>
		public void SetNativeSize()
		{
			if (_texture == null)
				return;
			var rect = rectTransform;
			rect.anchorMax = rect.anchorMin;
			rect.sizeDelta = new Vector2(_texture.width, _texture.height);
		}
	}
}
