/*
 * Plays or stops a particle system to follow a shooting weapon's reload state. It subscribes while
 * enabled and syncs to the current state on enable.
 */
using UnityEngine;

namespace Game.Weapon.Effects
{
	public class ParticleSystemSwitcherByReloading : MonoBehaviour
	{
		[SerializeField]
		private ShootingWeapon              _shootingWeapon;

		[SerializeField]
		private ParticleSystem              _particleSystem;

		[SerializeField]
		private bool                        _playWhileReloading;

		[SerializeField]
		private ParticleSystemStopBehavior  _stopBehavior;

		[SerializeField]
		private bool                        _withChildren = true;

		private void OnEnable()
		{
			_shootingWeapon.ReloadingEvent += OnReloadingChanged;
			OnReloadingChanged(_shootingWeapon.isReloading, false, 0.0f, _shootingWeapon);
		}

		private void OnDisable()
		{
			_shootingWeapon.ReloadingEvent -= OnReloadingChanged;
		}

		private void OnReloadingChanged(bool isReloading, bool wasReloading, float deltaAmmo, IShootingWeapon weapon)
		{
			// Plays when the reload state equals the flag: with _playWhileReloading true it runs
			// during reloads, and with false it runs only between them.
			bool  play = _playWhileReloading == isReloading;
			Switch(play);
		}

		private void Switch(bool play)
		{
			if (play)
				_particleSystem.Play(_withChildren);
			else
				_particleSystem.Stop(_withChildren, _stopBehavior);
		}
	}
}
