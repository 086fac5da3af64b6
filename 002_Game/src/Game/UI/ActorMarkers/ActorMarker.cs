/*
 * Per-actor UI marker state: the followed actor, marker type, screen state and green-zone flag.
 * Events fire when the actor is set or cleared and when either flag changes value. WorldPosition
 * is the actor's position raised by the top offset read in SetActor, and Visible toggles the
 * marker's GameObject.
 */
using UnityEngine;

using Game.Actor;
using Game.Common;
using Scripts.Utils;

namespace Game.UI.ActorMarkers
{
	public class ActorMarker : MonoBehaviour
	{
		private IActor _actor;
		private float _actorHeight;
		private MarkerType _markerType;
		private ScreenState _screenState;
		private bool _visible;
		private bool _inGreenZone;

		public event System.Action<IActor> ActorChanged;
		public event System.Action<ScreenState> ScreenStateChanged;
		public event System.Action<bool> InGreenZoneChanged;

		public IActor Actor { get { return _actor; } }
		public MarkerType MarkerType { get { return _markerType; } }
		public ScreenState ScreenState { get { return _screenState; } set
			{
				if (_screenState == value)
				{
					return;
				}
				_screenState = value;
				ScreenStateChanged.SafeInvoke(_screenState);
			}
		}
		/// <summary>
		/// Needs an actor from SetActor; after Deactivate _actor is null.
		/// </summary>
		public Vector3 WorldPosition { get { Vector3 worldPosition = _actor.position; worldPosition.y += _actorHeight; return worldPosition; } }
		public bool Visible { get { return _visible; } set { _visible = value; gameObject.SetActive(_visible); } }
		public bool IsInGreenZone { get { return _inGreenZone; } set
			{
				if (_inGreenZone == value)
				{
					return;
				}
				_inGreenZone = value;
				InGreenZoneChanged.SafeInvoke(_inGreenZone);
			}
		}

		public void SetActor(IActor actor, MarkerType markerType)
		{
			_actor = actor;
			_markerType = markerType;
			IVerticalMetrics verticalMetrics = _actor as IVerticalMetrics;
			if (verticalMetrics != null)
			{
				float bottom;
				// Only the top offset is kept. For an actor that is not IVerticalMetrics,
				// _actorHeight keeps its previous value, which is 0 on a new marker or after
				// Deactivate.
				verticalMetrics.GetVerticalOffsets(out _actorHeight, out bottom);
			}
			ActorChanged.SafeInvoke(_actor);
		}

		public void Deactivate()
		{
			_actor = null;
			_actorHeight = 0f;
			ActorChanged.SafeInvoke(null);
		}
	}
}
