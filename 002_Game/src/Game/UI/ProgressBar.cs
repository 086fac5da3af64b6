/*
 * Draws a horizontal progress bar as a generated mesh whose fill quad runs from a start x to an
 * edge placed in proportion to floatValue within min..max. Start caches the length and UV spans,
 * computes per-unit factors and builds the mesh. After that, floatValue moves the fill's moving
 * edge and its UVs in place, while min and max only recompute the factors. An optional background
 * quad covers either the whole bar or just the unfilled remainder.
 */
using UnityEngine;
using Game.Core;
using Game.Common;

namespace Game.UI
{
	[AddComponentMenu("Game/UI/Progress Bar")]
	[ExecuteInEditMode]
	public class ProgressBar : MonoBehaviour, IFloatValueDependent, IRangeDependent, IRangeRelated
	{
		/// <summary>
		/// Set at the end of Start; before that, setters only store values, since the factors and
		/// mesh they touch do not exist yet.
		/// </summary>
		private bool _isStarted;
		[SerializeField]
		private float _min;
		[SerializeField]
		private float _max;
		[SerializeField]
		private float _floatValue;

		[SerializeField]
		private Vector2 _bottomStartPosition;
		[SerializeField]
		private Vector2 _topEndPosition;
		[SerializeField]
		private Vector2 _bottomStartUV;
		[SerializeField]
		private Vector2 _topStartUV;
		[SerializeField]
		private Vector2 _bottomEndUV;
		[SerializeField]
		private Vector2 _topEndUV;
		/// <summary>
		/// True keeps the end UVs at the moving edge and slides the start edge's UVs back; false
		/// keeps the start UVs and advances the moving edge's UVs.
		/// </summary>
		[SerializeField]
		private bool _isEndUVFixed;

		[SerializeField]
		private BackgroundMode _backgroundMode;
		[SerializeField]
		private Vector2 _bottomStartBackgroundUV;
		[SerializeField]
		private Vector2 _topStartBackgroundUV;
		[SerializeField]
		private Vector2 _bottomEndBackgroundUV;
		[SerializeField]
		private Vector2 _topEndBackgroundUV;
		[SerializeField]
		private float _backgroundZOffset;

		/// <summary>
		/// Length and UV spans divided by (max - min), so multiplying by value - min gives the
		/// offset from the start.
		/// </summary>
		private float _lengthFactor;
		private Vector2 _uvRangeFactor;
		private Vector2 _uvRange;
		private Vector2 _backgroundUVRangeFactor;
		private Vector2 _backgroundUVRange;
		private float _progressRange;
		private float _length;
		private Vector3[] _vertices;
		private Vector2[] _uv;
		private Mesh _mesh;

		[SerializeField]
		private Color32 _bottomStartColor;
		[SerializeField]
		private Color32 _topStartColor;
		[SerializeField]
		private Color32 _bottomEndColor;
		[SerializeField]
		private Color32 _topEndColor;

		[SerializeField]
		private Color32 _bottomStartBackgroundColor;
		[SerializeField]
		private Color32 _topStartBackgroundColor;
		[SerializeField]
		private Color32 _bottomEndBackgroundColor;
		[SerializeField]
		private Color32 _topEndBackgroundColor;

		private enum BackgroundMode
		{
			NoBackground,
			StaticBackground,
			BackgroundEnd
		}

		public float min
		{
			get
			{
				return _min;
			}
			set
			{
				// Only the factors are refreshed; the mesh shows the new range on the next
				// floatValue assignment.
				_min = value;
				if(_isStarted)
				{
					UpdateLengthFactor();
				}
			}
		}

		public float max
		{
			get
			{
				return _max;
			}
			set
			{
				_max = value;
				if(_isStarted)
				{
					UpdateLengthFactor();
				}
			}
		}

		public float floatValue
		{
			get
			{
				return _floatValue;
			}
			set
			{
				_floatValue = value;
				if( _isStarted )
				{
					UpdateMesh();
				}
			}
		}

		private void Start()
		{
			// Positions and UV spans are read only here, so later edits to them are not reflected.
			_length = _topEndPosition.x - _bottomStartPosition.x;
			_uvRange = _bottomEndUV - _bottomStartUV;
			_backgroundUVRange = _bottomEndBackgroundUV - _bottomStartBackgroundUV;
			UpdateLengthFactor();

			MakeMesh();
			_isStarted = true;
		}

		private void OnDestroy()
		{
			_vertices = null;
			_uv = null;
			if( _mesh != null )
			{
				// The component creates this mesh, so it destroys it here.
				Destroy( _mesh );
			}
			_mesh = null;
		}

		private void UpdateLengthFactor()
		{
			// Example: length 100, min 0 and max 10 give rangeInvert 0.1 and _lengthFactor 10.
			// Equal min and max make rangeInvert infinite in float arithmetic.
			var rangeInvert = 1 / (_max - min);
			_lengthFactor = _length * rangeInvert;
			_uvRangeFactor = _uvRange * rangeInvert;
			if( _backgroundMode == BackgroundMode.BackgroundEnd )
			{
				_backgroundUVRangeFactor = _backgroundUVRange * rangeInvert;
			}
		}

		private void MakeMesh()
		{
			var relativeValue = _floatValue - _min;
			// Example: start x 0, factor 10, min 0 and value 4 give position 40.
			var position = _bottomStartPosition.x + relativeValue * _lengthFactor;
			Color32[] colors;
			int[] triangles;
			// Vertices 0-3 form the fill quad at z 0 and 4-7 the background quad at
			// _backgroundZOffset, with 6 and 7 fixed at the full end.
			if( _backgroundMode == BackgroundMode.NoBackground )
			{
				_vertices = new Vector3[4];
				_uv = new Vector2[4];
				colors = new Color32[4];
				triangles = new int[] { 1, 0, 3, 3, 0, 2 };
			}
			else
			{
				_vertices = new Vector3[8];
				_uv = new Vector2[8];
				if( _backgroundMode == BackgroundMode.StaticBackground )
				{
					// A static background spans the whole bar, and its triangles come before the
					// fill's in the index list.
					_vertices[4] = new Vector3( _bottomStartPosition.x, _bottomStartPosition.y, _backgroundZOffset );
					_vertices[5] = new Vector3( _bottomStartPosition.x, _topEndPosition.y, _backgroundZOffset );
					_uv[4] = _bottomStartBackgroundUV;
					_uv[5] = _topStartBackgroundUV;
					triangles = new int[] { 5, 4, 7, 7, 4, 6, 1, 0, 3, 3, 0, 2 };
				}
				else
				{
					// Here the background covers only the unfilled part, from the moving edge to
					// the end, with UVs advanced like the fill's.
					_vertices[4] = new Vector3( position, _bottomStartPosition.y , _backgroundZOffset);
					_vertices[5] = new Vector3( position, _topEndPosition.y, _backgroundZOffset );
					_uv[4] = new Vector2( _bottomStartBackgroundUV.x + relativeValue * _backgroundUVRangeFactor.x, _bottomStartBackgroundUV.y + relativeValue * _backgroundUVRangeFactor.y );
					_uv[5] = new Vector2( _topStartBackgroundUV.x + relativeValue * _backgroundUVRangeFactor.x, _topStartBackgroundUV.y + relativeValue * _backgroundUVRangeFactor.y );
					triangles = new int[] { 1, 0, 3, 3, 0, 2, 5, 4, 7, 7, 4, 6 };
				}
				_vertices[6] = new Vector3( _topEndPosition.x, _bottomStartPosition.y , _backgroundZOffset);
				_vertices[7] = new Vector3( _topEndPosition.x, _topEndPosition.y, _backgroundZOffset );
				_uv[6] = _bottomEndBackgroundUV;
				_uv[7] = _topEndBackgroundUV;
				colors = new Color32[8];
				colors[4] = _bottomStartBackgroundColor;
				colors[5] = _topStartBackgroundColor;
				colors[6] = _bottomEndBackgroundColor;
				colors[7] = _topEndBackgroundColor;
			}
			_vertices[0] = new Vector3( _bottomStartPosition.x, _bottomStartPosition.y, 0 );
			_vertices[1] = new Vector3( _bottomStartPosition.x, _topEndPosition.y, 0 );
			_vertices[2] = new Vector3( position, _bottomStartPosition.y, 0 );
			_vertices[3] = new Vector3( position, _topEndPosition.y, 0 );
			if( _isEndUVFixed )
			{
				// Example: end UV x 1, UV span 1 and range 10 give a factor of 0.1, so value 4
				// puts the start edge's UV x at 0.6.
				_uv[0] = new Vector2( _bottomEndUV.x - relativeValue * _uvRangeFactor.x , _bottomEndUV.y - relativeValue * _uvRangeFactor.y );
				_uv[1] = new Vector2( _topEndUV.x - relativeValue * _uvRangeFactor.x, _topEndUV.y - relativeValue * _uvRangeFactor.y );
				_uv[2] = _bottomEndUV;
				_uv[3] = _topEndUV;
			}
			else
			{
				_uv[0] = _bottomStartUV;
				_uv[1] = _topStartUV;
				_uv[2] = new Vector2( _bottomStartUV.x + relativeValue * _uvRangeFactor.x, _bottomStartUV.y + relativeValue * _uvRangeFactor.y );
				_uv[3] = new Vector2( _topStartUV.x + relativeValue * _uvRangeFactor.x, _topStartUV.y + relativeValue * _uvRangeFactor.y );
			}
			colors[0] = _bottomStartColor;
			colors[1] = _topStartColor;
			colors[2] = _bottomEndColor;
			colors[3] = _topEndColor;
			_mesh = new Mesh();
			// DontSave keeps the mesh built in edit mode out of the saved scene; MarkDynamic suits
			// the frequent vertex and UV rewrites.
			_mesh.hideFlags = HideFlags.DontSave;
			_mesh.name = "ProgressBarMesh";
			_mesh.MarkDynamic();
			_mesh.vertices = _vertices;
			_mesh.uv = _uv;
			_mesh.colors32 = colors;
			_mesh.triangles = triangles;
			var meshFilter = GetComponent<MeshFilter>();
			if( meshFilter == null )
			{
				meshFilter = gameObject.AddComponent<MeshFilter>();
			}
			meshFilter.mesh = _mesh;
		}

		/// <summary>
		/// Rewrites, in the arrays MakeMesh allocated, only the vertices and UVs that depend on the
		/// value; colors, triangles and the far background corners stay as built.
		/// </summary>
		private void UpdateMesh()
		{
			var relativeValue = _floatValue - _min;
			var position = _bottomStartPosition.x + relativeValue * _lengthFactor;
			_vertices[2] = new Vector3( position, _bottomStartPosition.y, 0 );
			_vertices[3] = new Vector3( position, _topEndPosition.y, 0 );
			if( _isEndUVFixed )
			{
				_uv[0] = new Vector2( _bottomEndUV.x - relativeValue * _uvRangeFactor.x, _bottomEndUV.y - relativeValue * _uvRangeFactor.y );
				_uv[1] = new Vector2( _topEndUV.x - relativeValue * _uvRangeFactor.x, _topEndUV.y - relativeValue * _uvRangeFactor.y );
			}
			else
			{
				_uv[2] = new Vector2( _bottomStartUV.x + relativeValue * _uvRangeFactor.x, _bottomStartUV.y + relativeValue * _uvRangeFactor.y );
				_uv[3] = new Vector2( _topStartUV.x + relativeValue * _uvRangeFactor.x, _topStartUV.y + relativeValue * _uvRangeFactor.y );
			}

			if( _backgroundMode == BackgroundMode.BackgroundEnd )
			{
				_vertices[4] = new Vector3( position, _bottomStartPosition.y, _backgroundZOffset );
				_vertices[5] = new Vector3( position, _topEndPosition.y, _backgroundZOffset );
				_uv[4] = new Vector2( _bottomStartBackgroundUV.x + relativeValue * _backgroundUVRangeFactor.x, _bottomStartBackgroundUV.y + relativeValue * _backgroundUVRangeFactor.y );
				_uv[5] = new Vector2( _topStartBackgroundUV.x + relativeValue * _backgroundUVRangeFactor.x, _topStartBackgroundUV.y + relativeValue * _backgroundUVRangeFactor.y );
			}
			_mesh.vertices = _vertices;
			_mesh.uv = _uv;
		}
	}
}
