/*
 * Shared helpers for the sound components. They route shot subscriptions to a
 * DelayedRocketLauncher's StartShotingEvent or to DidShotEvent otherwise, and add AudioSource
 * extensions that set a clip and play it or test which clip is playing.
 */
using System;
using UnityEngine;

namespace Game.Weapon.Sound
{
	public static class WeaponSoundUtils
	{
		public static void SubscribeForShotEvent(IShootingWeapon weapon, Action<IShootingWeapon> onShot)
		{
			var delayedLauncher = weapon as DelayedRocketLauncher;
			if (delayedLauncher != null)
			{
				delayedLauncher.StartShotingEvent += onShot;
			}
			else
			{
				weapon.DidShotEvent += onShot;
			}
		}

		public static void UnsubscribeFromShotEvent(IShootingWeapon weapon, Action<IShootingWeapon> onShot)
		{
			// Uses the same type test as subscribing, so the handler is removed from the event it
			// was added to.
			var delayedLauncher = weapon as DelayedRocketLauncher;
			if (delayedLauncher != null)
			{
				delayedLauncher.StartShotingEvent -= onShot;
			}
			else
			{
				weapon.DidShotEvent -= onShot;
			}
		}

		public static void PlayClip(this AudioSource source, AudioClip clip, bool looped)
		{
			// The loop flag is set before playing. The two-argument overload leaves it unchanged,
			// so a source left looping keeps looping.
			source.loop = looped;
			source.PlayClip(clip);
		}

		public static void PlayClip(this AudioSource source, AudioClip clip)
		{
			source.clip = clip;
			source.Play();
		}

		public static bool IsPlayingClip(this AudioSource source, AudioClip clip)
		{
			// The clip is compared by reference, not by equality.
			return source.isPlaying && source.clip != null && object.ReferenceEquals(source.clip, clip);
		}
	}
}
