// Stands in for Unity's renderers, materials, shaders and meshes: they keep the values set on them and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();
		private static readonly Dictionary<int, object> Globals = new Dictionary<int, object>();

		/// <summary>The highest shader level of detail used by all shaders (Unity's default: no limit).</summary>
		public static int globalMaximumLOD { get; set; } = int.MaxValue;

		public int maximumLOD { get; set; } = int.MaxValue;

		/// <summary>The same id for the same property name, a new one for each new name.</summary>
		public static int PropertyToID(string name)
		{
			lock (Ids)
			{
				int id;
				if (!Ids.TryGetValue(name, out id))
					Ids[name] = id = Ids.Count + 1;
				return id;
			}
		}

		public static void SetGlobalTexture(string name, Texture value)
		{
			Globals[PropertyToID(name)] = value;
		}
	}

	/// <summary>A material keeps its shader, its properties by id and its keywords.</summary>
	public class Material : Object
	{
		[SerializeField]
		private List<int> _ids = new List<int>();
		[SerializeField]
		private List<object> _values = new List<object>();
		[SerializeField]
		private List<string> _keywords = new List<string>();

		private Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			_ids.AddRange(source._ids);
			_values.AddRange(source._values);
			_keywords.AddRange(source._keywords);
		}

		public Shader shader { get; set; }

		public Vector2 mainTextureOffset
		{
			get { return Get("_MainTex_Offset", Vector2.zero); }
			set { Set(Shader.PropertyToID("_MainTex_Offset"), value); }
		}

		private T Get<T>(string name, T fallback)
		{
			return Get(Shader.PropertyToID(name), fallback);
		}

		private T Get<T>(int id, T fallback)
		{
			int index = _ids.IndexOf(id);
			return index >= 0 && _values[index] is T ? (T)_values[index] : fallback;
		}

		private void Set(int id, object value)
		{
			int index = _ids.IndexOf(id);
			if (index >= 0)
			{
				_values[index] = value;
				return;
			}
			_ids.Add(id);
			_values.Add(value);
		}

		public void SetColor(string name, Color value)
		{
			SetColor(Shader.PropertyToID(name), value);
		}

		public void SetColor(int nameID, Color value)
		{
			Set(nameID, value);
		}

		public Color GetColor(string name)
		{
			return GetColor(Shader.PropertyToID(name));
		}

		public Color GetColor(int nameID)
		{
			return Get(nameID, Color.clear);
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(Shader.PropertyToID(name), value);
		}

		public void SetFloat(int nameID, float value)
		{
			Set(nameID, value);
		}

		public float GetFloat(string name)
		{
			return GetFloat(Shader.PropertyToID(name));
		}

		public float GetFloat(int nameID)
		{
			return Get(nameID, 0f);
		}

		public void SetVector(string name, Vector4 value)
		{
			SetVector(Shader.PropertyToID(name), value);
		}

		public void SetVector(int nameID, Vector4 value)
		{
			Set(nameID, value);
		}

		public void SetTexture(string name, Texture value)
		{
			Set(Shader.PropertyToID(name), value);
		}

		public void EnableKeyword(string keyword)
		{
			if (!_keywords.Contains(keyword))
				_keywords.Add(keyword);
		}

		public void DisableKeyword(string keyword)
		{
			_keywords.Remove(keyword);
		}
	}

	public class Renderer : Component
	{
		[NonSerialized]
		private Material[] _materials;
		[SerializeField]
		private Material[] _sharedMaterials = new Material[0];

		public bool enabled { get; set; } = true;

		public Bounds localBounds { get; set; }

		/// <summary>The renderer's own copies of its shared materials, made on first use, as in Unity.</summary>
		public Material[] materials
		{
			get
			{
				if (_materials == null)
				{
					_materials = new Material[_sharedMaterials.Length];
					for (int i = 0; i < _materials.Length; i++)
					{
						var shared = _sharedMaterials[i];
						_materials[i] = shared != null ? new Material(shared) : new Material((Shader)null);
						_materials[i].name = (shared != null ? shared.name : "Default-Material") + " (Instance)";
					}
				}
				return _materials;
			}
			set { _materials = value; }
		}

		public Material material
		{
			get
			{
				if (_sharedMaterials.Length == 0)
					_sharedMaterials = new Material[1];
				return materials[0];
			}
			set
			{
				if (_sharedMaterials.Length == 0)
					_sharedMaterials = new Material[1];
				materials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return _materials ?? _sharedMaterials; }
			set
			{
				_sharedMaterials = value;
				_materials = null;
			}
		}

		public Material sharedMaterial
		{
			get
			{
				var all = sharedMaterials;
				return all.Length > 0 ? all[0] : null;
			}
			set { sharedMaterials = new[] { value }; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public Mesh sharedMesh { get; set; }
	}

	/// <summary>Keeps the points of the line it would draw.</summary>
	public class LineRenderer : Renderer
	{
		[SerializeField]
		private Vector3[] _positions = new Vector3[0];

		public int positionCount
		{
			get { return _positions.Length; }
			set { Array.Resize(ref _positions, Math.Max(0, value)); }
		}

		public void SetPosition(int index, Vector3 position)
		{
			_positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return _positions[index];
		}
	}

	public class MeshFilter : Component
	{
		[NonSerialized]
		private Mesh _mesh;

		public Mesh sharedMesh { get; set; }

		/// <summary>The filter's own copy of its shared mesh, made on first use, as in Unity.</summary>
		public Mesh mesh
		{
			get
			{
				if (_mesh == null)
				{
					_mesh = sharedMesh != null ? Instantiate(sharedMesh) : new Mesh();
					sharedMesh = _mesh;
				}
				return _mesh;
			}
			set
			{
				_mesh = value;
				sharedMesh = value;
			}
		}
	}

	/// <summary>Vertex data kept as set; bounds are recalculated from the vertices.</summary>
	public class Mesh : Object
	{
		/// <summary>
		/// Each of these properties hands out and keeps the very array it was given, so changing an
		/// element of a returned array changes the mesh; Unity's getters return copies and its
		/// setters copy in.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[0];
		/// <summary>
		/// Setting triangles leaves bounds unchanged; Unity recalculates the bounds when triangles
		/// are assigned.
		/// </summary>
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public Bounds bounds { get; set; }
		public bool IsDynamic { get; private set; }

		public void MarkDynamic()
		{
			IsDynamic = true;
		}

		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			var result = new Bounds(vertices[0], Vector3.zero);
			foreach (var vertex in vertices)
				result.Encapsulate(vertex);
			bounds = result;
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public class Projector : Behaviour
	{
		public Material material { get; set; }
	}

	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3
	}

	public sealed class RenderSettings : Object
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float ambientIntensity { get; set; } = 1f;
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.grey;
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = Color.white;
		public TextAnchor anchor { get; set; }
	}
}
