// Stands in for Unity's Graphic and MaskableGraphic: a UI element's colour and material; nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		private static Material _defaultMaterial;

		[SerializeField]
		private Color _color = Color.white;
		[SerializeField]
		private Material _material;

		public virtual Color color
		{
			get { return _color; }
			set { _color = value; }
		}

		/// <summary>The material set on the graphic, else the shared default UI material.</summary>
		public virtual Material material
		{
			get
			{
				if (_material != null)
					return _material;
				if (_defaultMaterial == null)
					_defaultMaterial = new Material((Shader)null) { name = "Default UI Material" };
				return _defaultMaterial;
			}
			set { _material = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}

		/// <summary>Fills the graphic's mesh; the stand-in draws nothing, so the base leaves it empty.</summary>
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
