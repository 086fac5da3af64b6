/*
 * Holds an ability's charges, lets callers spend them, and refills them over real time. Charges
 * are clamped to the range 0 to max, and every change raises ChargesCountChanged. The component
 * starts disabled in Awake and is enabled in OnActorStart, so Update only counts time after the
 * actor starts. Regeneration runs while the count is below max and no blockers are registered.
 */
namespace Game.Abilities.States.Charges {
	using System;
	using System.Collections.Generic;
	using Actor;
	using Common;
	using Model;
	using Scripts.Utils;
	using UnityEngine;

	public class ChargeContainer : BehaviourActorComponent {
		[SerializeField]
		protected int _charges;
		[SerializeField]
		protected int _maxCharges;
		[SerializeField]
		private float _regenerationPeriod;
		[SerializeField]
		private FloatItemReference _regenerationPeriodOverride;

		private float _prevTime;
		private float _currentTime;
		private float _regenerationElapsed;

		[SerializeField]
		private int _chargesRegeneratedPerPeriod = 1;
		[SerializeField]
		protected bool _regenerating = true;

		private readonly List<object> _regenerationBlockers = new List<object>(2);

		public event Action<int> ChargesCountChanged;

		public virtual int Charges {
			get => _charges;
			protected set {
				// Example: with max 3, setting 5 stores 3 and still raises the event.
				_charges = Mathf.Clamp(value, 0, _maxCharges);
				ChargesCountChanged.SafeInvoke(_charges);
			}
		}

		public int MaxCharges => _maxCharges;

		public float RegenerationPeriod => _regenerationPeriodOverride.GetValue(_regenerationPeriod);

		public float RegenerationCooldown => RegenerationPeriod - _regenerationElapsed;

		public bool Regenerating => _regenerating && _charges < _maxCharges && _regenerationBlockers.Count == 0;

		public override void OnActorStart() {
			enabled = true;
			// Starting the clock here keeps time from before the actor started out of the first
			// regeneration step.
			_prevTime = Time.realtimeSinceStartup;
		}

		public bool TryGrabCharges(int count = 1) {
			// A count below 1 is treated as 1, so a successful grab always spends at least one
			// charge.
			count = Mathf.Max(1, count);
			if (Charges < count) {
				return false;
			}

			Charges -= count;
			return true;
		}

		public void BlockRegeneration(object source) {
			// Each source is registered only once; regeneration stays halted while any source
			// remains.
			if (!_regenerationBlockers.Contains(source)) {
				_regenerationBlockers.Add(source);
			}
		}

		public void UnblockRegeneration(object source) {
			_regenerationBlockers.Remove(source);
		}

		protected virtual void Awake() {
			enabled = false;
			actor = Iface.FindIface<IActor>(transform.root.gameObject);
		}

		private void Update() {
			_currentTime = Time.realtimeSinceStartup;
			if (Regenerating) {
				_regenerationElapsed += _currentTime - _prevTime;
				// Time past the period is dropped when charges are added. Example: with period 2,
				// an elapsed time of 2.1 resets to 0 and one charge is added.
				if (_regenerationElapsed > RegenerationPeriod) {
					_regenerationElapsed = 0;
					Charges += _chargesRegeneratedPerPeriod;
				}
			}
			_prevTime = _currentTime;
		}
	}
}
