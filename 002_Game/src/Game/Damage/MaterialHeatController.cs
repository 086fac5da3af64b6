/*
 * Drives a two-point heat effect on a mech's material from damage-over-time hits. Awake fills
 * unset references from the object's MechBinds, and Start subscribes to the DOT controller's
 * accumulation event and to LOD changes. Each hit pulls the nearer or cooler of two points toward
 * the hit, in _originTransform's local space, adds heat to it and puts the component in
 * UpdateQueue. DoUpdate then cools both points, turns them with the tower's yaw and uploads them
 * until both reach zero and the component leaves the queue. The _HEAT keyword is on only while
 * there is heat and the last LOD event reported a visible LOD no higher than _maxLOD.
 */
using Game.Common;
using Game.LOD;
using MechBinds;
using UnityEngine;

namespace Game.Damage
{
	public class MaterialHeatController : MonoBehaviour, IUpdatable, IMechBindsDependant
	{
		/// <summary>
		/// Heat lost per second by each point; 0.1 cools a point at the 2.2 cap to zero in 22
		/// seconds.
		/// </summary>
		[SerializeField] private float _coolingRate = 1.0f / 10.0f;
		/// <summary>
		/// Entered as a distance but squared in Start, so it is compared against squared offsets; a
		/// hit closer than this to a point merges into it.
		/// </summary>
		[SerializeField] private float _maxHeatPointDistanceToAttract = 1.0f;

		/// <summary>
		/// Fraction of its offset that a point at _maxPointHeat still moves toward a new hit; a
		/// cold point moves the whole way.
		/// </summary>
		[SerializeField] private float _minHeatPointAttraction = 0.1f;

		[SerializeField] private Vector4 _heatColorAndAttenuation = new Vector4(1.0f, 0.6f, 0.5f, 0.8f);
		[SerializeField] private int _maxLOD = 4;
		/// <summary>
		/// Scales each accumulated DOT value into heat; a value of 5 adds 0.85.
		/// </summary>
		[SerializeField] private float _heatScale = 0.17f;
		/// <summary>
		/// Cap on a point's heat, which is kept in its w component.
		/// </summary>
		[SerializeField] private float _maxPointHeat = 2.2f;

		#region MechBindsSection

		[Header("MechBinds section")]
		[SerializeField]
		[Tooltip("If (null) try get MechBinds.DOTController value.")]
		DOTController _dotController;

		[SerializeField]
		[Tooltip("If (null) try get MechBinds.BonePelvis value.")]
		Transform _originTransform;

		[SerializeField]
		[Tooltip("If (null) try get MechBinds.BoneTower value.")]
		Transform _rotationTransform;

		[SerializeField]
		[Tooltip("If (null) try get MechBinds.SkinnedMechRender value.")]
		Renderer _renderer;

		[SerializeField]
		[Tooltip("If (null) try get MechBinds.LODController value.")]
		LODController _lodController;

		#endregion

		private bool _hasHeat;
		private bool _isHeatMatterialActive;
		/// <summary>
		/// Set only by OnLODChanged, so heat stays hidden until a LOD event reports a visible
		/// level.
		/// </summary>
		private bool _isHeatVisible;

		/// <summary>
		/// Computed in Start; with the defaults it is (1 - 0.1) / 2.2 ≈ 0.409, so attraction falls
		/// from 1 at zero heat to 0.1 at 2.2.
		/// </summary>
		private float _minPointAttractionFactor;
		/// <summary>
		/// xyz is a position in _originTransform's local space and w is its heat; a point with zero
		/// heat is not rotated.
		/// </summary>
		private Vector4 _point0;
		private Vector4 _point1;

		private bool _isPointsRotating;
		/// <summary>
		/// Tower local rotation seen at the last update or activation, used to turn the points by
		/// the change since then.
		/// </summary>
		private Quaternion _prevRotation;

		private Material _heatMaterial;

		/// <summary>
		/// Fills only references that are still null, so inspector assignments take precedence; a
		/// null binds object changes nothing.
		/// </summary>
		public void UpdateBinds(MechBinds.MechBinds binds)
		{
			if (binds == null)
			{
				return;
			}

			if (_dotController == null)
			{
				_dotController = binds.DOTController;
			}
			if (_originTransform == null)
			{
				_originTransform = binds.BonePelvis;
			}
			if (_rotationTransform == null)
			{
				_rotationTransform = binds.BoneTower;
			}
			if (_renderer == null)
			{
				_renderer = binds.SkinnedMechRender;
			}
			if (_lodController == null)
			{
				_lodController = binds.LODController;
			}
		}

		private void Awake()
		{
			var binds = MechBinds.MechBinds.GetMechBinds(gameObject);
			UpdateBinds(binds);
		}

		private void Start()
		{
			// _dotController here and _renderer below must already be set by the inspector or
			// MechBinds; a null reference throws.
			_dotController.DOTValueAccumulatedEvent += OnDOTValueAccumulatedEvent;

			// Squared once so hits can be tested with sqrMagnitude; this depends on Start running
			// a single time.
			_maxHeatPointDistanceToAttract *= _maxHeatPointDistanceToAttract;

			_minPointAttractionFactor = (1.0f - _minHeatPointAttraction) / _maxPointHeat;

			// Renderer.material gives this renderer its own material instance, so the keyword and
			// vectors set here do not reach other renderers that share the asset.
			_heatMaterial = _renderer.material;
			_heatMaterial.SetVector("_HeatColorAndAttenuation", _heatColorAndAttenuation);
			_isPointsRotating = _rotationTransform != null;

			if (_lodController != null)
			{
				_lodController.LODChangedEvent += OnLODChanged;
			}
		}

		private void OnDestroy()
		{
			UpdateQueue.RemoveFromUpdateQueue(this);
			if (_dotController != null)
			{
				_dotController.DOTValueAccumulatedEvent -= OnDOTValueAccumulatedEvent;
			}
			_dotController = null;

			if (_lodController != null)
			{
				_lodController.LODChangedEvent -= OnLODChanged;
			}
			_lodController = null;

			_rotationTransform = null;
		}

		private void OnLODChanged(int newLOD, int oldLOD, bool isVisible)
		{
			if (isVisible && newLOD <= _maxLOD)
			{
				_isHeatVisible = true;
				if (_hasHeat && !_isHeatMatterialActive)
				{
					ActivateHeatMaterial();
				}
			}
			else
			{
				// Leaving the LOD range or becoming invisible turns the keyword off, but the
				// points keep cooling in DoUpdate.
				_isHeatVisible = false;
				if (_isHeatMatterialActive)
				{
					DeactivateHeatMaterial();
				}
			}
		}

		private void ActivateHeatMaterial()
		{
			_isHeatMatterialActive = true;

			_heatMaterial.EnableKeyword("_HEAT");
			_heatMaterial.SetVector("_HeatColorAndAttenuation", _heatColorAndAttenuation);
			if (_isPointsRotating)
			{
				// Resetting the reference rotation means tower turns made while the keyword was
				// off are not applied to the points.
				_prevRotation = _rotationTransform.localRotation;
			}
		}

		private void DeactivateHeatMaterial()
		{
			_isHeatMatterialActive = false;
			_heatMaterial.DisableKeyword("_HEAT");
		}

		public void OnDOTValueAccumulatedEvent(float value, float accumulationDegree, ref Vector3 point)
		{
			var relativePoint = _originTransform.InverseTransformPoint(point);

			value *= _heatScale;

			var delta0 = relativePoint - (Vector3)_point0;
			// Point 0 wins when both points are in range. If neither is, the cooler point is
			// pulled, and ties go to point 1; e.g. with w0 = 0.5 and w1 = 1.2, both far away,
			// point 0 takes the hit.
			if (delta0.sqrMagnitude < _maxHeatPointDistanceToAttract)
			{
				HeatPoint(ref _point0, ref delta0, value);

			}
			else
			{
				var delta1 = relativePoint - (Vector3)_point1;
				if (delta1.sqrMagnitude < _maxHeatPointDistanceToAttract)
				{
					HeatPoint(ref _point1, ref delta1, value);

				}
				else if (_point0.w < _point1.w)
				{
					HeatPoint(ref _point0, ref delta0, value);

				}
				else
				{
					HeatPoint(ref _point1, ref delta1, value);
				}
			}


			// Only the first hit after a full cool-down enqueues the component; later hits just
			// add heat to points that are already being updated.
			if (!_hasHeat)
			{
				_hasHeat = true;

				if (_isHeatVisible && !_isHeatMatterialActive)
				{
					ActivateHeatMaterial();
				}

				UpdateQueue.AddToUpdateQueue(this);
			}
		}

		private void HeatPoint(ref Vector4 pointToHeat, ref Vector3 vectorFromPoint, float value)
		{
			// Hotter points move less: at w = 1.1 with the defaults, attraction is 1 - 1.1 × 0.409
			// ≈ 0.55, so the point covers 55% of the offset before its heat is raised.
			float attraction = 1.0f - pointToHeat.w * _minPointAttractionFactor;
			pointToHeat.x += vectorFromPoint.x * attraction;
			pointToHeat.y += vectorFromPoint.y * attraction;
			pointToHeat.z += vectorFromPoint.z * attraction;

			pointToHeat.w += value;
			if (pointToHeat.w > _maxPointHeat)
			{
				pointToHeat.w = _maxPointHeat;
			}
		}

		private void UpdateHeatMaterial()
		{
			_heatMaterial.SetVector("_HeatPoint0", _point0);
			_heatMaterial.SetVector("_HeatPoint1", _point1);
		}

		#region IUpdatable

		IUpdatable IUpdatable.next { get; set; }
		IUpdatable IUpdatable.prev { get; set; }
		public void DoUpdate()
		{
			var coolingValue = _coolingRate * Time.deltaTime;
			// Recomputed from scratch: it ends true if either point still has heat after cooling.
			_hasHeat = false;

			if ((_point0.w -= coolingValue) <= 0)
			{
				_point0.w = 0;
			}
			else
			{
				_hasHeat = true;
			}

			if ((_point1.w -= coolingValue) <= 0)
			{
				_point1.w = 0;
			}
			else
			{
				_hasHeat = true;
			}

			if (!_hasHeat)
			{
				if (_isHeatMatterialActive)
				{
					DeactivateHeatMaterial();
				}

				// With both points cold the component leaves the queue until the next hit adds it
				// again.
				UpdateQueue.RemoveFromUpdateQueue(this);
			}
			else if (_isHeatMatterialActive)
			{
				if (_isPointsRotating)
				{
					// Only y and w are read, so the rotation is treated as a turn about local Y: 1
					// - 2y² is the cosine of that angle and 2wy its sine, kept in the variables
					// named sin and cos. Each point is turned back by the previous angle and then
					// forward by the current one, a net turn by the change in yaw.
					float twoY = 2 * _prevRotation.y;
					float sin = 1 - _prevRotation.y * twoY;
					float cos = _prevRotation.w * twoY;
					_prevRotation = _rotationTransform.localRotation;

					twoY = 2 * _prevRotation.y;
					float sin2 = 1 - _prevRotation.y * twoY;
					float cos2 = _prevRotation.w * twoY;
					
					if (0 < _point0.w)
					{
						float x = sin * _point0.x - cos * _point0.z;
						_point0.z = sin * _point0.z + cos * _point0.x;
						_point0.x = sin2 * x + cos2 * _point0.z;
						_point0.z = sin2 * _point0.z - cos2 * x;
					}

					if (0 < _point1.w)
					{
						float x = sin * _point1.x - cos * _point1.z;
						_point1.z = sin * _point1.z + cos * _point1.x;
						_point1.x = sin2 * x + cos2 * _point1.z;
						_point1.z = sin2 * _point1.z - cos2 * x;
					}
				}

				// Positions are uploaded only while the keyword is on; a hidden mech keeps cooling
				// but sends nothing.
				UpdateHeatMaterial();
			}
		}

		#endregion
	}
}
