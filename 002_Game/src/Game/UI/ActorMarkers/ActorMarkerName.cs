/*
 * Shows the name of the marker's current actor in a UI text, or empty text when the marker has no
 * actor.
 */
using Game.Actor;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.ActorMarkers
{
	public class ActorMarkerName : MonoBehaviour
	{
		#region Inspector

		[SerializeField] private ActorMarker _marker;
		[SerializeField] private Text _text;

		#endregion


		#region Unity

		private void Awake()
		{
			_marker.ActorChanged += OnActorChanged;
			OnActorChanged(_marker.Actor);
		}

		void OnDestroy()
		{
			if (_marker != null)
			{
				_marker.ActorChanged -= OnActorChanged;
			}
		}
		#endregion


		#region Non-public methods

		void OnActorChanged(IActor actor)
		{
			var nextText = actor == null ? string.Empty : actor.name;

			_text.text = nextText;
		}

		#endregion

	}
}
