/*
 * Plays one shot clip per shot event on its AudioSource and picks at random when several clips are
 * configured.
 */
using System;
using UnityEngine;

namespace Game.Weapon.Sound
{
	[Serializable]
	public class WeaponSimpleSoundComponent
	{
		[SerializeField]
		private AudioSource _audioSource;

		[SerializeField]
		private AudioClip[] _shotClips;

		public void Init(IShootingWeapon weapon)
		{
			WeaponSoundUtils.SubscribeForShotEvent(weapon, OnShot);
		}

		public void Dispose(IShootingWeapon weapon)
		{
			WeaponSoundUtils.UnsubscribeFromShotEvent(weapon, OnShot);
		}

		private void OnShot(IShootingWeapon weapon)
		{
			AudioClip clip = ShotClip();
			_audioSource.PlayClip(clip);
		}

		private AudioClip ShotClip()
		{
			int count = _shotClips.Length;
			// A single clip skips the random call.
			if (count == 1)
			{
				return _shotClips[0];
			}
			else
			{
				// The integer Range excludes its upper bound, so the index stays between 0 and
				// count-1.
				int index = UnityEngine.Random.Range(0, count);
				return _shotClips[index];
			}
		}
	}
}
