/*
 * Handles shot and reload sounds in one component. In Start it resolves the weapon from a
 * serialized MonoBehaviour and attaches one of three shot handlers according to the clip setup: a
 * fixed source clip, a stored single clip, or a random pick. It listens to StartShotingEvent on a
 * DelayedRocketLauncher and to DidShotEvent otherwise. Shot sounds are throttled by
 * _minShotPlayInterval. Reload sounds use ReloadingEvent, and a coroutine handles a delayed end
 * clip.
 */
using System.Collections;
using UnityEngine;

namespace Game.Weapon.Sound
{
	[AddComponentMenu("Game/Weapon/Weapon Sound")]
	public class WeaponSound : MonoBehaviour
	{
		/// <summary>
		/// Earliest time at which the next shot sound may start.
		/// </summary>
		private float _minShotPlayTime;

		[SerializeField]
		private float _minShotPlayInterval;

		[SerializeField]
		private AudioSource _audioSource;

		private AudioClip _shotClip;

		[SerializeField]
		private AudioClip[] _shotClips;

		[SerializeField]
		private AudioClip _startReloadingClip;

		[SerializeField]
		private AudioClip _stopReloadingClip;

		[SerializeField]
		private bool _stopPlayStartReloadingSound;

		[SerializeField]
		private float _stopReloadingPlayOffset;

		private IShootingWeapon _weapon;

		[SerializeField]
		private MonoBehaviour _weaponComponent;

		private void Start()
		{
			_weapon = _weaponComponent as IShootingWeapon;
			// After the cast the weapon is reached only through _weapon.
			_weaponComponent = null;

			// Reload clips replace the source's clip, so in this branch the shot clip has to be
			// reassigned on every shot.
			if (_startReloadingClip != null || _stopReloadingClip != null)
			{
				_weapon.ReloadingEvent += OnReloading;

				if (_shotClips != null && 0 < _shotClips.Length)
				{
					if (1 < _shotClips.Length)
					{
						if (_weapon is DelayedRocketLauncher)
						{
							(_weapon as DelayedRocketLauncher).StartShotingEvent += DidShotRandomClip;
						}
						else
						{
							_weapon.DidShotEvent += DidShotRandomClip;
						}

						// Returning here skips the single-clip subscription below.
						return;
					}
					else
						_shotClip = _shotClips[0];
				}
				else
				{
					// With no shot clips configured, the source's own clip is kept so it can be
					// restored after a reload clip has replaced it.
					_shotClip = _audioSource.clip;
				}

				if (_weapon is DelayedRocketLauncher)
				{
					(_weapon as DelayedRocketLauncher).StartShotingEvent += DidShotSetClip;
				}
				else
				{
					_weapon.DidShotEvent += DidShotSetClip;
				}
			}
			else
			{
				// In this branch nothing else changes the source's clip, so a single clip is
				// assigned once and DidShot plays it as it is.
				if (_shotClips != null && 0 < _shotClips.Length)
				{
					if (1 < _shotClips.Length)
					{
						if (_weapon is DelayedRocketLauncher)
						{
							(_weapon as DelayedRocketLauncher).StartShotingEvent += DidShotRandomClip;
						}
						else
						{
							_weapon.DidShotEvent += DidShotRandomClip;
						}

						return;
					}
					else
						_audioSource.clip = _shotClips[0];
				}

				if (_weapon is DelayedRocketLauncher)
				{
					(_weapon as DelayedRocketLauncher).StartShotingEvent += DidShot;
				}
				else
				{
					_weapon.DidShotEvent += DidShot;
				}
			}
		}

		private void OnDestroy()
		{
			if (_weapon != null)
			{
				// All three handlers are removed because the code does not record which one was
				// attached. Removing a delegate that was never added changes nothing.
				if (_weapon is DelayedRocketLauncher)
				{
					(_weapon as DelayedRocketLauncher).StartShotingEvent -= DidShot;
					(_weapon as DelayedRocketLauncher).StartShotingEvent -= DidShotSetClip;
					(_weapon as DelayedRocketLauncher).StartShotingEvent -= DidShotRandomClip;
				}
				else
				{
					_weapon.DidShotEvent -= DidShot;
					_weapon.DidShotEvent -= DidShotSetClip;
					_weapon.DidShotEvent -= DidShotRandomClip;
				}

				_weapon.ReloadingEvent -= OnReloading;
				_weapon = null;
			}

			_weaponComponent = null;
			_audioSource = null;
			_shotClip = null;
			_shotClips = null;
			_startReloadingClip = null;
			_stopReloadingClip = null;
		}

		private void DidShot(IShootingWeapon weapon)
		{
			float time = Time.time;
			// Example: with an interval of 0.1, a shot at 2.0 plays and sets the next allowed time
			// to 2.1. Shots at 2.05 or exactly 2.1 are silent, because the test is strictly
			// less-than.
			if (_minShotPlayTime < time)
			{
				_minShotPlayTime = time + _minShotPlayInterval;
				_audioSource.Play();
			}
		}

		private void DidShotSetClip(IShootingWeapon weapon)
		{
			float time = Time.time;
			if (_minShotPlayTime < time)
			{
				_minShotPlayTime = time + _minShotPlayInterval;
				_audioSource.clip = _shotClip;
				_audioSource.Play();
			}
		}

		private void DidShotRandomClip(IShootingWeapon weapon)
		{
			float time = Time.time;
			if (_minShotPlayTime < time)
			{
				_minShotPlayTime = time + _minShotPlayInterval;
				_audioSource.clip = _shotClips[Random.Range(0, _shotClips.Length)];
				_audioSource.Play();
			}
		}

		private void OnReloading(bool isReloading, bool wasReloading, float deltaAmmo, IShootingWeapon weapon)
		{
			if (isReloading && !wasReloading)
			{
				if (_startReloadingClip != null)
				{
					_audioSource.clip = _startReloadingClip;
					_audioSource.Play();
				}

				// Here the threshold is 0.01 rather than Epsilon. An offset larger than that
				// schedules the end clip through the coroutine.
				if (0.01f < Mathf.Abs(_stopReloadingPlayOffset) && _stopReloadingClip != null)
				{
					StartCoroutine(PlayStopReloadingSoundCoroutine());
				}
			}
			else
			{
				if (_stopReloadingClip != null)
				{
					if (Mathf.Abs(_stopReloadingPlayOffset) <= 0.01f)
					{
						_audioSource.clip = _stopReloadingClip;
						_audioSource.Play();
					}
				}
				else if (_stopPlayStartReloadingSound && _audioSource.isPlaying && object.ReferenceEquals(_audioSource.clip, _startReloadingClip))
				{
					_audioSource.Stop();
				}
			}
		}

		private IEnumerator PlayStopReloadingSoundCoroutine()
		{
			// Waits until reloadingEndTime plus the offset. Example: reload ends at 8.0, now is
			// 6.0, offset 0.5, so the wait is 2.5 s.
			yield return new WaitForSeconds(_weapon.reloadingEndTime - Time.time + _stopReloadingPlayOffset);

			if (_stopReloadingClip != null)
			{
				_audioSource.clip = _stopReloadingClip;
				_audioSource.Play();
			}
		}
	}
}
