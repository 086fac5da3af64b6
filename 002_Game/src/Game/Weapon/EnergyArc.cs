/*
 * Builds and animates a jagged energy arc mesh. InitEnergyMesh allocates fixed-size vertex, UV,
 * color and triangle buffers once, laid out as sections of four vertices along local z.
 * UpdateEnergyMesh then rewrites only the vertex positions for the current length. It makes the
 * middle sections wander with random horizontal and vertical forces that change at random
 * intervals and are damped toward the ends. Unused sections collapse onto the end point, and with
 * fade-out on, uv2 gets fade timing.
 */
using UnityEngine;

namespace Game.Weapon
{
	[AddComponentMenu("Game/Weapon/EnergyArc")]
	public class EnergyArc : EnergyMeshWeapon
	{
		[SerializeField]
		private float          _startSegmentWidth;

		[SerializeField]
		private float          _startSegmentLength;

		[SerializeField]
		private float          _segmentWidth;

		[SerializeField]
		private float          _segmentLength;

		[SerializeField]
		private float          _endSegmentWidth;

		[SerializeField]
		private float          _endSegmentLength;

		[SerializeField]
		private float          _pathCorrection;

		[SerializeField]
		private float          _distanceFactorOffset;

		[SerializeField]
		private float          _distanceFactorScale;

		[SerializeField]
		private float          _horizForceMin;

		[SerializeField]
		private float          _horizForceRange;

		[SerializeField]
		private float          _horizForceIntervalMin;

		[SerializeField]
		private float          _horizForceIntervalRange;

		[SerializeField]
		private float          _vertForceMin;

		[SerializeField]
		private float          _vertForceRange;

		[SerializeField]
		private float          _vertForceIntervalMin;

		[SerializeField]
		private float          _vertForceIntervalRange;

		[SerializeField]
		private float          _texLeftU;

		[SerializeField]
		private float          _texRightU;

		[SerializeField]
		private float          _texStartV;

		[SerializeField]
		private float          _texVLengthScale;

		[SerializeField]
		private Color32        _startColor;

		[SerializeField]
		private Color32        _color;

		[SerializeField]
		private bool           _fadeOutEnabled;

		private  float         _invAttenuationTime       = 0.0f;

		private  Vector3[]     _vertices                 = null;
		private  Vector2[]     _attenuationParams        = null;

		protected override void SetEnergyMeshDeactivationDelay(float value)
		{
			base.SetEnergyMeshDeactivationDelay(value);
			// Kept as a reciprocal so it can go straight into uv2.
			_invAttenuationTime = 1.0f / value;
		}

		protected override void InitEnergyMesh(Mesh mesh)
		{
			// Capacity covers maxRange in full segments plus the start, first and end sections.
			// maxRange 10 with segment 1 gives 13 sections, 52 vertices.
			int  segmentCount = (int)(maxRange / _segmentLength) + 3;
			_vertices       = new Vector3[segmentCount * 4];

			Vector3  v;
			// Each section is two pairs, x ± width and y ± width, forming two crossed ribbons
			// along z. This first section sits at the origin with the start width.
			v = new Vector3(-_startSegmentWidth, 0.0f, 0.0f);
			_vertices[0] = v;
			v = new Vector3(_startSegmentWidth, 0.0f, 0.0f);
			_vertices[1] = v;

			v = new Vector3(0.0f, -_startSegmentWidth, 0);
			_vertices[2] = v;
			v = new Vector3(0.0f, _startSegmentWidth, 0);
			_vertices[3] = v;

			mesh.vertices = _vertices;

			Vector2[]  uv            = new Vector2[_vertices.Length];
			uv[0] = new Vector2(_texLeftU, _texStartV);
			uv[1] = new Vector2(_texRightU, _texStartV);
			uv[2] = new Vector2(_texLeftU, _texStartV);
			uv[3] = new Vector2(_texRightU, _texStartV);

			float v_layer  = _texStartV;
			int   index    = 4;

			// V grows by segmentLength × texVLengthScale per section, so the texture tiles along
			// the arc at a fixed rate whatever the current length.
			while (index < uv.Length)
			{
				v_layer      += _segmentLength * _texVLengthScale;

				uv[index++]   = new Vector2(_texLeftU,  v_layer);
				uv[index++]   = new Vector2(_texRightU, v_layer);
				uv[index++]   = new Vector2(_texLeftU,  v_layer);
				uv[index++]   = new Vector2(_texRightU, v_layer);
			}

			mesh.uv = uv;

			if (_fadeOutEnabled)
			{
				_attenuationParams = new Vector2[_vertices.Length];
				mesh.uv2 = _attenuationParams;
			}

			// Vertex colors are written only when _color has non-zero alpha. The first section
			// takes _startColor and every other section takes _color.
			if (_color.a != 0)
			{
				Color32[] colors = new Color32[_vertices.Length];

				colors[0]= _startColor;
				colors[1]= _startColor;
				colors[2]= _startColor;
				colors[3]= _startColor;

				for (int i = 4; i < colors.Length; i++)
					colors[i]= _color;

				mesh.colors32 = colors;
			}

			// Twelve indices per pair of neighbouring sections: two triangles join the x-pair
			// (offsets 0, 1, 4, 5) and two join the y-pair (offsets 2, 3, 6, 7).
			int[]  tris = new int[(segmentCount - 1) * 12];
			int    findex = 0, vindex = 0;
			while (findex < tris.Length)
			{
				tris[findex++] = vindex;
				tris[findex++] = vindex + 5;
				tris[findex++] = vindex + 4;
				tris[findex++] = vindex;
				tris[findex++] = vindex + 1;
				tris[findex++] = vindex + 5;

				tris[findex++] = vindex + 2;
				tris[findex++] = vindex + 7;
				tris[findex++] = vindex + 6;
				tris[findex++] = vindex + 2;
				tris[findex++] = vindex + 3;
				tris[findex++] = vindex + 7;

				vindex += 4;
			}

			mesh.triangles = tris;
		}

		protected override void UpdateEnergyMesh(float length, Mesh mesh)
		{
			int  index;

			// Arcs no longer than the start segment get no middle sections, so the end section
			// follows the start directly.
			if (_startSegmentLength < length)
			{
				float hori_int = _horizForceIntervalMin + (Random.value*_horizForceIntervalRange);
				float vert_int = _vertForceIntervalMin + (Random.value*_vertForceIntervalRange);
				// The random sign sets the direction of the first horizontal push. The sign flips
				// each time a horizontal interval passes, so the arc zigzags.
				float sign = Mathf.Sign(Random.value - 0.5f);
				float hori = (_horizForceMin + (Random.value*_horizForceRange))*-sign;
				float vert = _vertForceMin + (Random.value*_vertForceRange);

				float  horivert_path = hori;
				float  vert_path = vert;

				float  horivert_start = horivert_path;
				float  vert_start = vert_path;

				_vertices[4]  = new Vector3(horivert_start-_segmentWidth, vert_start, _startSegmentLength);
				_vertices[5]  = new Vector3(horivert_start+_segmentWidth, vert_start, _startSegmentLength);
				_vertices[6]  = new Vector3(horivert_start, vert_start-_segmentWidth, _startSegmentLength);
				_vertices[7]  = new Vector3(horivert_start, vert_start+_segmentWidth, _startSegmentLength);

				index  =  8;

				float  new_length           = _startSegmentLength + _segmentLength;
				float  inv_length           = 1.0f / length;
				float  base_length          = length - _endSegmentLength;

				while (new_length <= base_length)
				{
					if (hori_int < new_length)
					{
						hori = (_horizForceMin + (Random.value*_horizForceRange))*sign;
						hori_int += _horizForceIntervalMin + (Random.value*_horizForceIntervalRange);
						sign = -sign;
					}

					if (vert_int < new_length)
					{
						vert = _vertForceMin + (Random.value*_vertForceRange);
						vert_int += _vertForceIntervalMin + (Random.value*_vertForceIntervalRange);
					}

					// f = (1 − ((d/length − offset)²)² × scale) × pathCorrection damps the drift
					// by position. With offset 0.5, scale 16 and correction 1, f is 1 at mid-arc
					// and 0 at either end, which pulls the path back toward the axis.
					float f = new_length*inv_length - _distanceFactorOffset;
					f *= f;
					f = (1.0f - f*f*_distanceFactorScale)*_pathCorrection;

					horivert_path += hori;
					horivert_start = (horivert_start+horivert_path)*f;
					vert_path += vert;
					vert_start = (vert_start+vert_path)*f;

					_vertices[index++]  = new Vector3(horivert_start-_segmentWidth, vert_start, new_length);
					_vertices[index++]  = new Vector3(horivert_start+_segmentWidth, vert_start, new_length);
					_vertices[index++]  = new Vector3(horivert_start, vert_start-_segmentWidth, new_length);
					_vertices[index++]  = new Vector3(horivert_start, vert_start+_segmentWidth, new_length);

					new_length         += _segmentLength;
				}
			}
			else
			{
				index   = 4;
			}

			// The end section is centered on the axis at the full length, so the arc always meets
			// its end point.
			_vertices[index++]    = new Vector3(-_endSegmentWidth, 0.0f, length);
			_vertices[index++]    = new Vector3(_endSegmentWidth, 0.0f, length);
			_vertices[index++]    = new Vector3(0.0f, -_endSegmentWidth, length);
			_vertices[index++]    = new Vector3(0.0f, _endSegmentWidth, length);

			if (_fadeOutEnabled)
			{
				// Every used vertex gets the same pair: the level time plus the deactivation
				// delay, and the inverse of that delay.
				Vector2 coef= new Vector2(Time.timeSinceLevelLoad + energyMeshDeactivationDelay, _invAttenuationTime);
				for (int i = 0; i < index; ++i)
					_attenuationParams[i] = coef;

				mesh.uv2 = _attenuationParams;
			}

			Vector3 lp= new Vector3(0.0f, 0.0f, length);
			// Leftover vertices collapse onto the end point, so their triangles have zero area.
			while (index < _vertices.Length)
				_vertices[index++]= lp;

			mesh.vertices = _vertices;
			// Bounds are recomputed because the vertices move every update.
			mesh.RecalculateBounds();
		}
	}
}
