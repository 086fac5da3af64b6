/*
 * Rotates a chosen transform to the rotation of the first configured pair whose screen-state mask
 * matches the actor marker's state. Awake converts each pair's Euler angles to a quaternion once,
 * then subscribes and applies the current state.
 */
using System;
using UnityEngine;
using Game.Utils;

namespace Game.UI.ActorMarkers
{
	public class ScreenStateRotator : MonoBehaviour
	{
		[Serializable]
		private struct ScreenStateRotationPair
		{
			[BitMask(typeof(ScreenState))]
			public ScreenState ScreenState;
			public Vector3 Rotation;

			[NonSerialized]
			public Quaternion Quaternion;
		}

		[SerializeField]
		private ActorMarker _actorMarker;
		[SerializeField]
		private Transform _transformToRotate;
		[SerializeField]
		private ScreenStateRotationPair[] _screenStateRotationPairs;

		private void Awake()
		{
			// The pairs are structs, so the cached quaternion is written through the array index;
			// writing to a foreach copy would lose it.
			for (int i = 0; i < _screenStateRotationPairs.Length; i++)
			{
				_screenStateRotationPairs[i].Quaternion = Quaternion.Euler(_screenStateRotationPairs[i].Rotation);
			}

			_actorMarker.ScreenStateChanged += OnScreenStateChanged;
			OnScreenStateChanged(_actorMarker.ScreenState);
		}

		private void OnDestroy()
		{
			if (_actorMarker != null)
			{
				_actorMarker.ScreenStateChanged -= OnScreenStateChanged;
			}
		}

		private void OnScreenStateChanged(ScreenState screenState)
		{
			// Order matters: the first matching pair wins, and if none matches, the rotation stays
			// unchanged.
			foreach (var pair in _screenStateRotationPairs)
			{
				if ((pair.ScreenState & screenState) != 0)
				{
					_transformToRotate.rotation = pair.Quaternion;
					break;
				}
			}
		}
	}
}
