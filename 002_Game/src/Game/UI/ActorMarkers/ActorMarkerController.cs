/*
 * Places a screen-space marker for each tracked actor every frame, using the camera held by
 * CameraController.instance. For each marker whose actor is set, LateUpdate first decides
 * visibility from the squared distance to the camera. For visible markers it then projects the
 * actor into viewport space, works out the off-screen side and green-zone flag, and converts the
 * point into this RectTransform's local space. The position is clamped to borders that are cached
 * from the rect size and pivot. Awake must run before LateUpdate, because it squares the distance
 * ranges and fills the borders that the later steps read.
 */
using Game.Actor;
using UC = UnityEngine;
using GU = Game.Utils;
// ReSharper disable CompareOfFloatsByEqualityOperator

namespace Game.UI.ActorMarkers
{
	public class ActorMarkerController : UC.MonoBehaviour
	{
		#region Inspector

		// Setup
		[UC.SerializeField] ActorMarkerManager _actorMarkerManager;
		/// <summary>
		/// Read as (min, max) world distances in the inspector, but squared in place by Awake so
		/// that they can be compared with sqrMagnitude.
		/// </summary>
		[UC.SerializeField] UC.Vector2 _enemyDistances;		// (min, max)
		[UC.SerializeField] UC.Vector2 _friendDistances;	// (min, max)
		[UC.SerializeField] UC.Vector3 _viewportOffset;
		/// <summary>
		/// Fraction of the viewport kept as a margin on each axis. It sets both the clamp borders
		/// and the off-screen side thresholds.
		/// </summary>
		[UC.SerializeField] UC.Vector2 _viewportBorderOffset; // % percents
		[UC.SerializeField] UC.Vector2 _markerBaseOffset;	// % percents
		/// <summary>
		/// Fraction of viewport width excluded at the left and right edges when deciding whether a
		/// marker is in the green zone.
		/// </summary>
		[UC.SerializeField] float _greenZoneBorder;			// % percents
		[UC.SerializeField, GU.BitMask(typeof(MarkerType))] MarkerType _alwaysInGreenZoneTypes;
		[UC.SerializeField] float _baseDistance;

		#endregion


		#region Fields

		UC.RectTransform _rectTransform;
		UC.Vector2 _xBorders;
		UC.Vector2 _yBorders;

		#endregion


		#region Unity

		void Awake()
		{			
			// Squaring in place means a second call would square the values again, so this must
			// happen exactly once per instance.
			_enemyDistances = new UC.Vector2(_enemyDistances.x * _enemyDistances.x, _enemyDistances.y * _enemyDistances.y);
			_friendDistances = new UC.Vector2(_friendDistances.x * _friendDistances.x, _friendDistances.y * _friendDistances.y);

			_rectTransform = transform as UC.RectTransform;

			UpdateBorders();
		}

		void OnRectTransformDimensionsChange()
		{
			UpdateBorders();
		}

		/// <summary>
		/// Recomputes the local-space clamp range on each axis. It is skipped until Awake has
		/// cached the RectTransform, since OnRectTransformDimensionsChange can fire before Awake.
		/// </summary>
		void UpdateBorders()
		{
			if (_rectTransform == null)
			{
				return;
			}

			var width = _rectTransform.rect.width;
			var pivotCoord = _rectTransform.pivot.x;
			_xBorders = CalculateBorders(width, pivotCoord, _viewportBorderOffset.x);

			var height = _rectTransform.rect.height;
			pivotCoord = _rectTransform.pivot.y;
			_yBorders = CalculateBorders(height, pivotCoord, _viewportBorderOffset.y);
		}

		/// <summary>
		/// Converts a margin fraction into local min and max offsets from the pivot. For example,
		/// size 1000, pivot 0.5 and margin 0.05 give (-450, 450).
		/// </summary>
		static UC.Vector2 CalculateBorders(float axisSize, float pivot, float borderOffset)
		{
			return new UC.Vector2(axisSize * (borderOffset - pivot), axisSize * (1 - pivot - borderOffset));
		}

		void LateUpdate()
		{
			var cameraController = CameraController.instance;
			if (cameraController == null)
			{
				return;
			}
			var sourcePosition = cameraController.cameraPosition;
			var camera = cameraController.camera;
			foreach (var actorMarker in _actorMarkerManager.ActorMarkers)
			{
				if (actorMarker.Actor == null)
				{
					continue;
				}

				UpdateVisibility(actorMarker, sourcePosition);

				if (!actorMarker.Visible)
				{
					continue;
				}

				UpdatePosition(actorMarker, camera);
			}
		}

		/// <summary>
		/// Hysteresis: a hidden marker must come closer than min to appear, and a visible one stays
		/// until it passes max. With enemy (50, 60), an actor at 55 keeps its current state.
		/// </summary>
		void UpdateVisibility(ActorMarker actorMarker, UC.Vector3 sourcePosition)
		{
			// Show close markers, hide far away markers
			// Old marker visibility affects new marker visibility to prevent flickering
			var distances = actorMarker.MarkerType == MarkerType.Enemy ? _enemyDistances : _friendDistances;
			var distance = actorMarker.Visible ? distances.y : distances.x;
			actorMarker.Visible = (actorMarker.Actor.position - sourcePosition).sqrMagnitude < distance;		
		}

		void UpdatePosition(ActorMarker actorMarker, UC.Camera mainCamera)
		{
			var viewportPoint = mainCamera.WorldToViewportPoint(actorMarker.WorldPosition) + _viewportOffset;

			// A negative z means the actor is behind the camera, where the projection is mirrored.
			// Flipping x puts the marker on the correct side, and y = 0 pins it to the bottom
			// edge.
			if (viewportPoint.z < 0)
			{
				viewportPoint.x = 1 - viewportPoint.x;
				viewportPoint.y = 0;
			}

			actorMarker.ScreenState = ViewPortPositionToScreenState(viewportPoint);
			// Types in the always-in-green-zone mask skip the horizontal band test.
			actorMarker.IsInGreenZone = (actorMarker.MarkerType & _alwaysInGreenZoneTypes) != 0
				|| viewportPoint.x > _greenZoneBorder && viewportPoint.x < 1 - _greenZoneBorder;

			// Viewport 0..1 is scaled to rect size and shifted by rect.x and rect.y into local
			// coordinates. The base offset is divided by depth, so the shift shrinks as the actor
			// gets farther away.
			var rect = _rectTransform.rect;
			// position can not depend on reverse viewport view (e.g.: targetPosition == mechPosition)
			viewportPoint.x = viewportPoint.x * rect.width + rect.x
				+ _markerBaseOffset.x * _baseDistance / viewportPoint.z;
			viewportPoint.y = viewportPoint.y * rect.height + rect.y
				+ _markerBaseOffset.y * _baseDistance / viewportPoint.z;
			// Z changes are redundant; so we setup Z=1
			viewportPoint.z = 1;
			viewportPoint = ClampPosition(viewportPoint);
			actorMarker.transform.localPosition = viewportPoint;
		}

		/// <summary>
		/// Left and right are tested before down and up, so a corner position reports the
		/// horizontal side.
		/// </summary>
		ScreenState ViewPortPositionToScreenState(UC.Vector3 viewPortPosition)
		{
			if (viewPortPosition.x < _viewportBorderOffset.x)
			{
				return ScreenState.Left;
			}

			if (viewPortPosition.x > 1 - _viewportBorderOffset.x)
			{
				return ScreenState.Right;
			}

			if (viewPortPosition.y < _viewportBorderOffset.y)
			{
				return ScreenState.Down;
			}

			if (viewPortPosition.y > 1 - _viewportBorderOffset.y)
			{
				return ScreenState.Up;
			}

			return ScreenState.OnScreen;
		}

		UC.Vector3 ClampPosition(UC.Vector3 pos)
		{
			pos.x = UC.Mathf.Clamp(pos.x, _xBorders.x, _xBorders.y);
			pos.y = UC.Mathf.Clamp(pos.y, _yBorders.x, _yBorders.y);

			return pos;
		}
		#endregion
	}
}
