/*
 * Shows a weapon's charging state. When an IChargeWeapon starts charging, the component may play a
 * start-charge clip and turns on particle emission whose start size follows the charge. When
 * charging ends, it clears and shrinks those particles. Effects are synced at Start and on each
 * subscription, and the component's own enabled flag gates the per-frame size update.
 */
using UnityEngine;

namespace Game.Weapon
{
	[AddComponentMenu("Game/Weapon/Charge Weapon Animation")]
	public class ChargeWeaponAnimation : WeaponAnimation
	{
		[SerializeField]
		private string            _startChargeAnimName       = null;

		[SerializeField]
		private bool              _isStartChargeOverrideShot = false;

		[SerializeField]
		private ParticleSystem[]  _effects                   = null;

		private IChargeWeapon     _weapon                    = null;

		protected override void Start()
		{
			base.Start();
			UpdateEffects(false, null);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			_startChargeAnimName = null;
		}

		private void OnCharge(bool isCharging, IChargeWeapon weapon)
		{
			if (isCharging && !string.IsNullOrEmpty(_startChargeAnimName))
			{
				// The start clip does not cut off a shot animation that is still playing, unless
				// the override flag is set.
				if (_isStartChargeOverrideShot || (!lastAnimationIsShot || !animation.isPlaying))
				{
					lastAnimationIsShot = false;
					animation.Play(_startChargeAnimName);
				}
			}

			UpdateEffects(isCharging, weapon);
		}

		protected override void SubscribeToAnimatedEvents()
		{
			IChargeWeapon           weapon = this.weapon as IChargeWeapon;

			if (null != weapon)
			{
				weapon.ChargeStateChangedEvent += OnCharge;
				// Called once right away, so the effects match a weapon that is already charging
				// when the subscription happens.
				OnCharge(weapon.isCharging, weapon);
			}

			base.SubscribeToAnimatedEvents();
		}

		protected override void UnsubscribeFromAnimatedEvents()
		{
			IChargeWeapon           weapon = this.weapon as IChargeWeapon;

			if (null != weapon)
				weapon.ChargeStateChangedEvent -= OnCharge;

			base.UnsubscribeFromAnimatedEvents();
		}

		protected void UpdateEffects(bool isCharging, IChargeWeapon weapon)
		{
			_weapon      = isCharging ? weapon : null;
			// Update runs only while charging, with _weapon holding the charging weapon.
			base.enabled = isCharging;

			for (int i = 0; i < _effects.Length; ++i)
			{
				ParticleSystem.EmissionModule emission = _effects[i].emission;

				if (!isCharging)
				{
					_effects[i].Clear();
					_effects[i].startSize = 0.0f;
				}

				emission.enabled = isCharging;
			}
		}

		protected void Update()
		{
			if (null == _weapon) return;

			for (int i = 0; i < _effects.Length; ++i)
				_effects[i].startSize = _weapon.chargeValue - _weapon.minCharge;
		}
	}
}
