/*
 * Fades a skinned-mesh effect's _Alpha in or out along animation curves. Switch sets a fading
 * state, restarts the clock and enables the component, so that Update advances time. Once the
 * elapsed time passes the duration, Update settles the state and disables the component again.
 * Awake binds the renderer's bones to the parent's hierarchy.
 */
using UnityEngine;

namespace Game.Effects.Suppression
{
	public class SuppressionFx : MonoBehaviour
	{
		private enum State
		{
			TurningOn,
			TurnedOn,
			TurningOff,
			TurnedOff
		}

		private static readonly int AlphaId = Shader.PropertyToID("_Alpha");

		[SerializeField] private float _fadeInDuration = 1f;
		[SerializeField] private float _fadeOutDuration = 1f;
		[SerializeField] private AnimationCurve _fadeInCurve;
		[SerializeField] private AnimationCurve _fadeOutCurve;
		[SerializeField] private SkinnedMeshRenderer _renderer;

		[SerializeField, Tooltip("If null, the script get all transforms of parent and its children as bones")]
		private BoneList _boneList;

		private float _timeSinceStart;
		private float _currentDuration;
		private AnimationCurve _currentCurve;
		/// <summary>
		/// This starts at its default value TurningOn, so a new instance fades in through Update on
		/// its own, and a first Switch(true) returns early.
		/// </summary>
		private State _state;

		public void Switch(bool on)
		{
			if (on)
			{
				// A repeated switch in the same direction is ignored, so a running fade is not
				// restarted.
				if (_state == State.TurningOn || _state == State.TurnedOn)
				{
					return;
				}

				_state = State.TurningOn;
				_currentDuration = _fadeInDuration;
				_currentCurve = _fadeInCurve;
			}
			else
			{
				if (_state == State.TurningOff || _state == State.TurnedOff)
				{
					return;
				}

				_state = State.TurningOff;
				_currentDuration = _fadeOutDuration;
				_currentCurve = _fadeOutCurve;
			}

			// Each switch restarts its curve from time 0, whatever alpha is showing, so switching
			// mid-fade jumps to the start of the new curve.
			_timeSinceStart = 0;
			UpdateMaterialValue();
			enabled = true;
		}

		private void Awake()
		{
			// Without a BoneList, every Transform under the parent, the parent included, becomes a
			// bone in GetComponentsInChildren order, and that order must match the mesh's bone
			// order.
			_renderer.bones = _boneList == null ? transform.parent.GetComponentsInChildren<Transform>() : _boneList.ExtractBones(transform.parent);
			_currentDuration = _fadeInDuration;
			_currentCurve = _fadeInCurve;
			UpdateMaterialValue();
		}

		private void Update()
		{
			_timeSinceStart += Time.deltaTime;
			UpdateMaterialValue();
			if (_timeSinceStart > _currentDuration)
			{
				switch (_state)
				{
					case State.TurningOn:
						_state = State.TurnedOn;
						break;
					case State.TurningOff:
						_state = State.TurnedOff;
						break;
				}

				enabled = false;
			}
		}

		private void UpdateMaterialValue()
		{
			// The curve is evaluated in seconds, not in normalized time, so its time axis must
			// span the matching duration.
			var alpha = _currentCurve.Evaluate(_timeSinceStart);
			_renderer.material.SetFloat(AlphaId, alpha);
		}
	}
}
