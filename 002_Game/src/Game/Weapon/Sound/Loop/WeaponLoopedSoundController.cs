/*
 * Connects a looped shot sound and a reload sound to one weapon: subscribes in Start, drives their
 * timers every frame in Update, and unsubscribes in OnDestroy.
 */
using UnityEngine;

namespace Game.Weapon.Sound.Loop
{
	public class WeaponLoopedSoundController : MonoBehaviour
	{
		[SerializeField]
		private ShootingWeapon _weapon;

		[SerializeField]
		private WeaponLoopedSoundComponent _shotSound;

		[SerializeField]
		private WeaponReloadSoundComponent _reloadSound;

		private void Start()
		{
			_shotSound.Init(_weapon);
			_reloadSound.Init(_weapon);
		}

		private void Update()
		{
			// Without this call the loop never moves on from the start clip and never reaches its
			// end clip.
			_shotSound.Update();
			_reloadSound.Update();
		}

		private void OnDestroy()
		{
			_shotSound.Dispose(_weapon);
			_reloadSound.Dispose(_weapon);
		}
	}
}
