/*
 * This test checks that a DelayedRocketLauncher with a 0.3-second emit delay raises
 * StartShotingEvent when a scheduled shot begins and DidShotEvent at least 0.3 s later. Each event
 * handler records Time.time, and the test runs up to 60 frames until the shot has fired.
 */
using BattleMechs.Client.Message.balance;
using Game.Actor;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// A rocket launcher with an emit delay announces a shot at once and fires it after the delay.
	/// </summary>
	public class RocketLauncherTests
	{
		[Fact]
		public void DelayedLauncherAnnouncesTheShotThenFiresAfterTheDelay()
		{
			EngineLoop.Reset();
			var mech = new GameObject("mech");
			var actor = mech.AddComponent<Actor>();
			var launcherObject = new GameObject("launcher");
			launcherObject.transform.SetParent(mech.transform);
			var launcher = launcherObject.AddComponent<DelayedRocketLauncher>();
			// The delay of 0.3 s between the announced shot and the fired shot is written straight
			// into the private field.
			typeof(DelayedRocketLauncher).GetField("_delayEmitParticle",
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(launcher, 0.3f);
			// With 2 ammo and a consumption of 1 per shot, one shot leaves the 1 ammo asserted at
			// the end.
			launcher.ApplyBalance(new EquipBalance { ShotInterval = 1, Ammo = 2, AmmoConsumption = 1, ReloadInterval = 1, ReloadAmmo = 2 });
			launcher.actor = actor;
			actor.Start();
			var announced = 0f;
			var fired = 0f;
			launcher.StartShotingEvent += weapon => announced = Time.time;
			launcher.DidShotEvent += weapon => fired = Time.time;

			// Scheduling one shot is what starts the sequence.
			launcher.scheduledShotCount = 1;
			Assert.True(EngineLoop.RunUntil(() => fired > 0f, 60));

			Assert.True(announced > 0f);
			// The gap must be at least the delay, less 1 ms of float slack.
			Assert.True(fired - announced >= 0.3f - 0.001f);
			Assert.Equal(1f, launcher.ammo);
		}
	}
}
