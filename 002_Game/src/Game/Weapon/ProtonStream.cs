/*
 * Draws a wavy beam from this object to a target, as a trunk line plus optional branch lines. Each
 * LateUpdate splits the beam into step-sized segments, pushes interior points off the line with
 * Perlin noise along two perpendicular directions, and winds each branch around the trunk. The
 * noise offset and branch phases advance with time, so the shape scrolls. Disabling clears every
 * line.
 */
using System;
using UnityEngine;

namespace Game.Weapon
{
	public class ProtonStream : MonoBehaviour
	{
		private const    float           BigEnoughNumber = 500000.0f;

		[SerializeField]
		private LineRenderer     _trunk;

		[SerializeField]
		private float            _step          = 1.0f;

		[SerializeField]
		private float            _speed         = 1.0f;

		[SerializeField]
		private float            _amplitude     = 1.0f;

		[SerializeField]
		private float            _frequency     = 1.0f;

		[SerializeField]
		private BranchSettings[] _branches      = new BranchSettings[0];

		private float            _seed;
		private float            _offset;
		private Vector3          _target;

		private void OnEnable()
		{
			// A random seed per enable gives each activation a different noise pattern.
			_seed   = UnityEngine.Random.Range(0.0f, BigEnoughNumber);
			_offset = 0.0f;

			for (int i = 0; i < _branches.Length; ++i)
				_branches[i].Phase = UnityEngine.Random.value;
		}

		private void OnDisable()
		{
			_trunk.positionCount = 0;

			for (int i = 0; i < _branches.Length; ++i)
				_branches[i].Renderer.positionCount = 0;
		}

		public void SetTarget(Vector3 target)
		{
			_target = target;
		}

		private void LateUpdate()
		{
			Vector3 start      = transform.position;
			Vector3 end        = _target;
			Vector3 direction  = end - start;
			float   length     = direction.magnitude;
			// A length of 10.5 with step 1 gives 11 segments and 12 points, with the first and
			// last pinned to start and end.
			int     numSegments = Mathf.CeilToInt(length / _step);
			Vector3 normal1    = Vector3.Cross(direction, Vector3.left).normalized;
			Vector3 normal2    = Vector3.Cross(direction, normal1).normalized;

			_trunk.positionCount = numSegments + 1;
			_trunk.SetPosition(0, start);
			_trunk.SetPosition(numSegments, end);

			for (int i = 0; i < _branches.Length; ++i)
			{
				LineRenderer currentRenderer       = _branches[i].Renderer;
				currentRenderer.positionCount = numSegments + 1;
				currentRenderer.SetPosition(0, start);
				currentRenderer.SetPosition(numSegments, end);
			}

			for (int i = 1; i < numSegments; ++i)
			{
				float   coef         = (float)i / numSegments;
				float   perlinStart  = coef * _frequency + _offset;

				// PerlinNoise(x, seed) and PerlinNoise(seed, x) give two separate noise streams.
				// Each value minus 0.5, times 2 × amplitude, moves the point up to about
				// ±amplitude along its normal.
				Vector3 newPoint     = Vector3.Lerp(start, end, coef) +
					                      2.0f * _amplitude * (normal1 * (Mathf.PerlinNoise(perlinStart, _seed) - 0.5f) + normal2 * (Mathf.PerlinNoise(_seed, perlinStart) - 0.5f));

				_trunk.SetPosition(i, newPoint);

				for (int j = 0; j < _branches.Length; ++j)
				{
					BranchSettings branch    = _branches[j];
					// The offset is rotated about the beam: Frequency is the number of turns over
					// the whole beam, and Phase shifts the twist.
					Vector3        newBranch = newPoint + Quaternion.AngleAxis(360.0f * (coef * branch.Frequency + branch.Phase), direction) * (normal1 * branch.Offset);

					branch.Renderer.SetPosition(i, newBranch);
				}
			}

			_offset -= Time.deltaTime * _speed;
			for (int i = 0; i < _branches.Length; ++i)
				_branches[i].Phase -= Time.deltaTime * _branches[i].Speed;
		}

		[Serializable]
		private sealed class BranchSettings
		{
			public LineRenderer Renderer;

			public float Offset    = 1.0f;
			public float Frequency = 1.0f;
			public float Speed     = 1.0f;
			/// <summary>
			/// Phase is a property, so it is not serialized and is set in OnEnable.
			/// </summary>
			public float Phase     { get; set; }
		}
	}
}
