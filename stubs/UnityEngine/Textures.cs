// Stands in for Unity's textures, render textures and sprites: pixels are kept in memory; nothing is drawn on them but clears.
using System;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1
	}

	public enum RenderTextureReadWrite
	{
		Default = 0,
		Linear = 1,
		sRGB = 2
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public class Texture : Object
	{
		[SerializeField]
		private int _width;
		[SerializeField]
		private int _height;
		[SerializeField]
		internal Color[] Pixels = new Color[0];

		public virtual int width
		{
			get { return _width; }
			set { Resize(value, _height); }
		}

		public virtual int height
		{
			get { return _height; }
			set { Resize(_width, value); }
		}

		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

		internal void Resize(int width, int height)
		{
			_width = Math.Max(0, width);
			_height = Math.Max(0, height);
			Pixels = new Color[_width * _height];
		}

		internal void Fill(Color color)
		{
			for (int i = 0; i < Pixels.Length; i++)
				Pixels[i] = color;
		}
	}

	public class Texture2D : Texture
	{
		private Texture2D() : this(2, 2)
		{
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			format = textureFormat;
			Resize(width, height);
		}

		public TextureFormat format { get; private set; }

		public Color[] GetPixels()
		{
			return (Color[])Pixels.Clone();
		}

		public Color[] GetPixels(int miplevel)
		{
			return GetPixels();
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != Pixels.Length)
				throw new ArgumentException("Array size must be at least width*height");
			Array.Copy(colors, Pixels, colors.Length);
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				Pixels[y * width + x] = color;
		}

		/// <summary>Pixels are kept as set; there is no GPU copy to upload to.</summary>
		public void Apply()
		{
			Apply(true);
		}

		public void Apply(bool updateMipmaps)
		{
		}

		/// <summary>Copies a block of pixels of the active render texture into this texture at (destX, destY).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			var from = RenderTexture.active;
			if (from == null)
				return;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					if (sx < 0 || sy < 0 || sx >= from.width || sy >= from.height)
						continue;
					SetPixel(destX + x, destY + y, from.Pixels[sy * from.width + sx]);
				}
			}
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			ReadPixels(source, destX, destY);
		}

		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			this.format = format;
			Resize(width, height);
			return true;
		}
	}

	/// <summary>A render target; cameras and GL.Clear fill it with their clear color.</summary>
	public class RenderTexture : Texture
	{
		private bool _created;

		public static RenderTexture active { get; set; }

		private RenderTexture() : this(256, 256, 24)
		{
		}

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.ARGB32)
		{
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default)
		{
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			Resize(width, height);
			this.depth = depth;
			this.format = format;
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			var texture = new RenderTexture(width, height, depthBuffer, format);
			texture.Create();
			return texture;
		}

		public bool Create()
		{
			_created = true;
			return true;
		}

		public void Release()
		{
			_created = false;
		}

		public bool IsCreated()
		{
			return _created;
		}
	}

	/// <summary>A part of a texture drawn in the UI; only its name is kept.</summary>
	public class Sprite : Object
	{
	}

	public static class GL
	{
		/// <summary>Clears the active render texture to the color when clearColor is set.</summary>
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
		{
			if (clearColor && RenderTexture.active != null)
				RenderTexture.active.Fill(backgroundColor);
		}
	}
}
