/*
 * Builds a mech actor with a shooting gun under it, then a model carrying an Animation and a
 * ChargeWeaponAnimation under that gun. It fills the animation's private fields by reflection and
 * checks that the shot clip plays only once a shot is scheduled.
 */
using System.Reflection;
using BattleMechs.Client.Message.balance;
using Game.Actor;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// A weapon's animation plays its shot clip on each shot of the weapon it sits under.
	/// </summary>
	public class WeaponAnimationTests
	{
		[Fact]
		public void ShotOfTheWeaponPlaysTheShotClip()
		{
			EngineLoop.Reset();
			var mech = new GameObject("mech");
			var actor = mech.AddComponent<Actor>();
			var gunObject = new GameObject("gun");
			gunObject.transform.SetParent(mech.transform);
			var gun = gunObject.AddComponent<UpdatableShootingWeapon>();
			gun.ApplyBalance(new EquipBalance { ShotInterval = 1, Ammo = 5, AmmoConsumption = 1, ReloadInterval = 1, ReloadAmmo = 5 });
			gun.actor = actor;
			actor.Start();

			var model = new GameObject("model");
			model.transform.SetParent(gunObject.transform);
			var clips = model.AddComponent<Animation>();
			clips.clip = new AnimationClip { name = "shot", length = 0.5f };
			var animation = model.AddComponent<ChargeWeaponAnimation>();
			var flags = BindingFlags.Instance | BindingFlags.NonPublic;
			// _effects gets an empty particle array, so no particle system takes part. The clip
			// holder and clip name are set on the WeaponAnimation base, and "shot" matches the
			// clip's name.
			typeof(ChargeWeaponAnimation).GetField("_effects", flags).SetValue(animation, new ParticleSystem[0]);
			typeof(WeaponAnimation).GetField("_animation", flags).SetValue(animation, clips);
			typeof(WeaponAnimation).GetField("_shotAnimName", flags).SetValue(animation, "shot");
			// One frame runs with no shot scheduled, and the clip must be idle. The later assert
			// therefore shows that the shot started it.
			EngineLoop.RunFrames(1);
			Assert.False(clips.isPlaying);

			// A 5-ammo magazine using 1 per shot leaves enough for this single scheduled shot.
			gun.scheduledShotCount = 1;
			EngineLoop.RunFrames(1);
			Assert.True(clips.isPlaying);
		}
	}
}
