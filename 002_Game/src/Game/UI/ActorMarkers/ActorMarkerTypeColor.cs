/*
 * Tints the marker's view delegates with the friend, squad or enemy colour from the battle UI
 * config whenever the marker's actor changes.
 */
using GameUI;
using GameUI.Tools.Vector4ViewDelegates;
using UnityEngine;

namespace Game.UI.ActorMarkers
{
	public class ActorMarkerTypeColor : MonoBehaviour
	{
		#region Inspector

		[SerializeField] ActorMarker _actorMarker;
		[SerializeField] BattleUIConfig _battleUIConfig;
		[SerializeField] Vector4ViewDelegate[] _vector4ViewDelegates;

		#endregion


		#region Unity

		void Awake()
		{
			_actorMarker.ActorChanged += OnActorChanged;
			OnActorChanged(_actorMarker.Actor);
		}

		void OnDestroy()
		{
			if (_actorMarker != null)
			{
				_actorMarker.ActorChanged -= OnActorChanged;
			}
		}
		#endregion


		#region Non-public methods

		void OnActorChanged(Actor.IActor actor)
		{
			// Uses the marker type, not the actor. Any type other than these three leaves the
			// previous colour in place.
			switch (_actorMarker.MarkerType)
			{
				case MarkerType.Friend:
					_vector4ViewDelegates.SetVector4(_battleUIConfig.FriendColor);
					break;
				case MarkerType.Squad:
					_vector4ViewDelegates.SetVector4(_battleUIConfig.SquadColor);
					break;
				case MarkerType.Enemy:
					_vector4ViewDelegates.SetVector4(_battleUIConfig.EnemyColor);
					break;
			}
		}
		#endregion
	}
}
