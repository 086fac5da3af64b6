/*
 * Plays a clip when reloading begins and an end clip either as soon as reloading stops, when the
 * offset is zero, or at the weapon's reload end time plus the offset. The scheduled case is polled
 * in Update. It can also cut the start clip short when reloading stops.
 */
using System;
using UnityEngine;

namespace Game.Weapon.Sound
{
	[Serializable]
	public class WeaponReloadSoundComponent
	{
		[SerializeField]
		private AudioSource _audioSource;

		[SerializeField]
		private AudioClip _startReloadClip;

		[SerializeField]
		private AudioClip _endReloadClip;

		[SerializeField]
		private bool _stopPlayStartReloadingSound;

		[SerializeField]
		private float _stopReloadingPlayOffset;

		/// <summary>
		/// Scheduled time for the end clip; zero means nothing is scheduled.
		/// </summary>
		private float _startEndSoundTime;

		private bool AwaitingForEndSound
		{
			get { return _startEndSoundTime > 0; }
		}

		private bool ImmediateStopReload
		{
			// An offset within Epsilon of zero selects immediate mode: the end clip plays on the
			// stop event instead of being scheduled.
			get { return Mathf.Abs(_stopReloadingPlayOffset) < Mathf.Epsilon; }
		}

		public void Init(IShootingWeapon weapon)
		{
			weapon.ReloadingEvent += OnReloading;
		}

		public void Update()
		{
			if (AwaitingForEndSound && Time.time > _startEndSoundTime)
			{
				_audioSource.PlayClip(_endReloadClip);
				_startEndSoundTime = 0;
			}
		}

		public void Dispose(IShootingWeapon weapon)
		{
			weapon.ReloadingEvent -= OnReloading;
		}

		private void OnReloading(bool isReloading, bool wasReloading, float deltaAmmo, IShootingWeapon weapon)
		{
			// Only a change from not reloading to reloading counts as a start. Any other event,
			// including one that repeats while reloading, takes the stop branch.
			OnReloading(isReloading && !wasReloading, weapon);
		}

		private void OnReloading(bool reloadingState, IShootingWeapon weapon)
		{
			if (reloadingState)
			{
				PlayStartReloadingSound(weapon.reloadingEndTime);
			}
			else
			{
				PlayStopReloadingSound();
			}
		}

		private void PlayStartReloadingSound(float reloadingEndTime)
		{
			if (_startReloadClip != null)
			{
				_audioSource.PlayClip(_startReloadClip);
			}

			if (_endReloadClip != null && !ImmediateStopReload)
			{
				// Example: a reload ending at 5.0 with an offset of -0.3 schedules the end clip
				// for 4.7, that is, before the reload finishes.
				_startEndSoundTime = reloadingEndTime + _stopReloadingPlayOffset;
			}
		}

		private void PlayStopReloadingSound()
		{
			if (_endReloadClip != null && ImmediateStopReload)
			{
				_audioSource.PlayClip(_endReloadClip);
			}
			else if (_stopPlayStartReloadingSound && _audioSource.IsPlayingClip(_startReloadClip))
			{
				_audioSource.Stop();
			}
		}
	}
}
