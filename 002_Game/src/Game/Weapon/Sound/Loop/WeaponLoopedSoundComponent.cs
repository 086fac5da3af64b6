/*
 * Plays a firing sound in three stages on one AudioSource: a start clip, then a looping clip, then
 * an end clip. Each shot pushes a stop deadline forward. Update switches from start to loop once
 * the start clip's length has passed, and plays the end clip once no shot has arrived within the
 * delay. A missing clip falls through to the next stage. Init and Dispose must be given the same
 * weapon so the handler is removed again.
 */
using System;
using UnityEngine;

namespace Game.Weapon.Sound.Loop
{
	[Serializable]
	public class WeaponLoopedSoundComponent
	{
		[SerializeField]
		private AudioSource _audioSource;

		[SerializeField]
		private AudioClip _startClip;

		[SerializeField]
		private AudioClip _loopClip;

		[SerializeField]
		private AudioClip _endClip;

		[SerializeField]
		private float _stopShootingDelay;

		/// <summary>
		/// Time at which the start clip finishes; zero means no start clip is pending.
		/// </summary>
		private float _startSoundEndTime;

		/// <summary>
		/// Deadline for playing the end clip; zero means the sound is idle.
		/// </summary>
		private float _stopTime;

		private bool PlayingStartSound
		{
			get { return _startSoundEndTime > 0; }
		}

		private bool PlayingNow
		{
			get { return _stopTime > 0; }
		}

		public void Init(IShootingWeapon weapon)
		{
			WeaponSoundUtils.SubscribeForShotEvent(weapon, OnShot);
		}

		public void Update()
		{
			if (!PlayingNow)
				return;

			float currentTime = Time.time;
			// The stop check comes first, so the end clip wins when both deadlines have passed in
			// the same frame.
			if (currentTime >= _stopTime)
			{
				PlayEndClip();
			}
			else if (PlayingStartSound && currentTime >= _startSoundEndTime)
			{
				PlayLoopClip();
			}
		}

		public void Dispose(IShootingWeapon weapon)
		{
			WeaponSoundUtils.UnsubscribeFromShotEvent(weapon, OnShot);
		}

		private void OnShot(IShootingWeapon weapon)
		{
			if (!PlayingNow)
			{
				PlayStartClip();
			}

			// The stop time is never earlier than the end of the start clip. Example: a 1.5 s
			// start clip begins at t=10 with a 0.2 s delay, so the stop time is Max(11.5, 10.2) =
			// 11.5.
			_stopTime = Math.Max(_startSoundEndTime, Time.time + _stopShootingDelay);
		}

		private void PlayStartClip()
		{
			if (_startClip != null)
			{
				_audioSource.PlayClip(_startClip, looped: false);
				_startSoundEndTime = Time.time + _startClip.length;
			}
			else
			{
				PlayLoopClip();
			}
		}

		private void PlayLoopClip()
		{
			if (_loopClip != null)
			{
				_audioSource.PlayClip(_loopClip, looped: true);
				_startSoundEndTime = 0;
			}
			else
			{
				PlayEndClip();
			}
		}

		private void PlayEndClip()
		{
			if (_endClip != null)
			{
				_audioSource.PlayClip(_endClip, looped: false);
			}
			else
			{
				if (_audioSource.isPlaying)
					_audioSource.Stop();
			}

			// Clearing both markers makes PlayingNow false, so the next shot starts again from the
			// start clip.
			_startSoundEndTime = 0;
			_stopTime = 0;
		}
	}
}
