/*
 * Declares the shooting side of a weapon on top of IWeapon. It covers shot timing (interval,
 * earliest next shot, a shot counter and its step), nested shooting locks, shot counts scheduled
 * against integer server times, and ammo with reloading and its auto-reload and low-ammo
 * thresholds. Each of these areas comes with an event for listeners: shots, locks, shooting state,
 * low ammo and reloading.
 */
using System;
using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// A weapon that fires scheduled shots, spends ammo and reloads (ShootingWeapon's members).
	/// </summary>
	public interface IShootingWeapon : IWeapon
	{
		float shotInterval { get; set; }

		float nextShotMinTime { get; set; }

		int shotCounter { get; set; }

		int shotCounterIncrement { get; set; }

		void GetLastShotMetrics(out Vector3 shotPosition, out Vector3 shotDirection);

		event Action<IShootingWeapon> DidShotEvent;

		event WillShotDelegate WillShotEvent;

		int shootingLockCount { get; }

		/// <summary>
		/// Locks nest: shooting resumes after as many UnlockShooting calls.
		/// </summary>
		void LockShooting();

		void UnlockShooting();

		event Action<bool, IShootingWeapon> LockShootingEvent;

		int ServerShotTime();

		int scheduledShotCount { get; set; }

		void SetScheduledShotCount(int value, int serverTime);

		void UpdateShotTime(int serverTime);

		event Action<int, bool, IShootingWeapon> ShootingStateChangedEvent;

		float ammo { get; }

		float ammoConsumptionPerShot { get; set; }

		float ammoCapacity { get; set; }

		bool isReloading { get; }

		float reloadInterval { get; set; }

		float reloadAmmoPerInterval { get; set; }

		float reloadDurationPerAmmo { get; }

		float ammoAfterReloadComplete { get; }

		float reloadingEndTime { get; }

		bool isReloadLockShooting { get; set; }

		bool isShootingLockedByReload { get; }

		float autoReloadAmmoThreshold { get; set; }

		float lowAmmoThreshold { get; set; }

		event Action<IShootingWeapon> LowAmmoEvent;

		void Reload();

		void Reload(float newAmmo, bool lockShooting);

		void ReloadImmediate(float newAmmo);

		event Action<bool, bool, float, IShootingWeapon> ReloadingEvent;

		float maxRange { get; }
	}
}
