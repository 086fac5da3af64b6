// Stands in for Unity's renderers and materials: they keep the values set on them and draw nothing.
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Vector2 mainTextureOffset { get; set; }
	}

	public class Renderer : Component
	{
		[NonSerialized]
		private Material _material;
		[SerializeField]
		private Material _sharedMaterial;

		public bool enabled { get; set; } = true;

		/// <summary>The renderer's own copy of its shared material, made on first use, as in Unity.</summary>
		public Material material
		{
			get
			{
				if (_material == null)
				{
					_material = _sharedMaterial != null ? new Material(_sharedMaterial) : new Material();
					_material.name = (_sharedMaterial != null ? _sharedMaterial.name : "Default-Material") + " (Instance)";
				}
				return _material;
			}
			set { _material = value; }
		}

		public Material sharedMaterial
		{
			get { return _material ?? _sharedMaterial; }
			set { _sharedMaterial = value; _material = null; }
		}
	}
}
