/*
 * Connects a simple shot sound and a reload sound to one weapon. Only the reload part needs
 * Update, because its delayed end clip is polled there.
 */
using UnityEngine;

namespace Game.Weapon.Sound
{
	public class WeaponSoundController : MonoBehaviour
	{
		[SerializeField]
		private ShootingWeapon _weapon;

		[SerializeField]
		private WeaponSimpleSoundComponent _shotSound;

		[SerializeField]
		private WeaponReloadSoundComponent _reloadSound;

		private void Start()
		{
			_shotSound.Init(_weapon);
			_reloadSound.Init(_weapon);
		}

		private void Update()
		{
			_reloadSound.Update();
		}

		private void OnDestroy()
		{
			_shotSound.Dispose(_weapon);
			_reloadSound.Dispose(_weapon);
		}
	}
}
