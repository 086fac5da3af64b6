/*
 * MakeGun puts an UpdatableShootingWeapon under a mech that has a damage controller and an actor.
 * It balances the gun to fire every 0.5 s from 3 rounds, one round per shot, and to reload 3
 * rounds in 1 s with no auto-reload threshold; only whether reloading locks shooting varies. Tests
 * queue shots by setting scheduledShotCount, run frames of the engine loop and count DidShotEvent.
 */
using BattleMechs.Client.Message.balance;
using Game.Actor;
using Game.Common;
using Game.Damage;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// A shooting weapon (ShootingWeapon, driven by the update queue) fires its scheduled shots at
	/// its shot interval, reloads when its ammo runs out, and holds fire while locked.
	/// </summary>
	public class WeaponTests
	{
		private static UpdatableShootingWeapon MakeGun(bool reloadLocksShooting)
		{
			var mech = new GameObject("mech");
			mech.AddComponent<DamageController>().maxHP = 100f;
			var actor = mech.AddComponent<Actor>();
			var gunObject = new GameObject("gun");
			gunObject.transform.SetParent(mech.transform);
			var gun = gunObject.AddComponent<UpdatableShootingWeapon>();
			gun.ApplyBalance(new EquipBalance
			{
				ShotInterval = 0.5,
				Ammo = 3,
				AmmoConsumption = 1,
				ReloadInterval = 1,
				ReloadAmmo = 3,
				AutoReloadAmmoThreshold = 0,
				ReloadLockShooting = reloadLocksShooting
			});
			gun.actor = actor;
			actor.Start();
			return gun;
		}

		[Fact]
		public void WeaponShootsItsAmmoReloadsAndShootsAgain()
		{
			EngineLoop.Reset();
			var gun = MakeGun(true);
			var shots = 0;
			gun.DidShotEvent += weapon => shots++;

			gun.scheduledShotCount = 10;
			// Ten shots queued but only three rounds: after the third shot ammo is 0, the reload
			// starts and it locks shooting.
			EngineLoop.RunUntil(() => shots == 3, 300);

			Assert.Equal(0f, gun.ammo);
			Assert.True(gun.isReloading);
			Assert.True(gun.isShootingLockedByReload);

			EngineLoop.RunUntil(() => !gun.isReloading, 300);
			// No shots during the reload; it refills to 3 and the queued shots then resume.
			Assert.Equal(3, shots);
			Assert.Equal(3f, gun.ammo);

			Assert.True(EngineLoop.RunUntil(() => shots == 4, 300));
		}

		[Fact]
		public void LockedWeaponHoldsFireUntilEveryLockIsReleased()
		{
			EngineLoop.Reset();
			var gun = MakeGun(false);
			var shots = 0;
			gun.DidShotEvent += weapon => shots++;

			// Locks are counted, so two locks need two unlocks; after only one unlock, 30 frames
			// pass without a shot.
			gun.LockShooting();
			gun.LockShooting();
			gun.scheduledShotCount = 1;
			EngineLoop.RunFrames(30);
			gun.UnlockShooting();
			EngineLoop.RunFrames(30);
			Assert.Equal(0, shots);

			gun.UnlockShooting();
			EngineLoop.RunFrames(1);
			Assert.Equal(1, shots);
			// The queued shot fires on the frame after the last unlock and leaves the queue empty.
			Assert.Equal(0, gun.scheduledShotCount);
		}

		[Fact]
		public void DestructedActorsWeaponStopsShooting()
		{
			EngineLoop.Reset();
			var gun = MakeGun(false);
			var damage = Iface.FindIface<IDamageController>(gun.actor);
			var shots = 0;
			gun.DidShotEvent += weapon => shots++;
			gun.scheduledShotCount = 10;
			EngineLoop.RunFrames(1);

			// One frame has fired one shot; destroying the actor stops the rest and clears the
			// queue.
			damage.Destruct(null);
			EngineLoop.RunFrames(60);

			Assert.Equal(1, shots);
			Assert.Equal(0, gun.scheduledShotCount);
		}
	}
}
