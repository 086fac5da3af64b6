/*
 * MakeMech builds a started mech with a 2-unit box collider and 100 hp, and adds it to a team.
 * MakeBot clears teams 0 and 1 and places a team-1 bot at the origin. The bot has motion, a turret
 * facing +x, a 50-range gun under the turret, and a BotMechController added last. Tests place
 * team-0 enemies and run frames.
 */
using BattleMechs.Client.Message.balance;
using Game.Common;
using Game.Damage;
using Game.Team;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// A bot (BotMechController with its behaviours) picks the nearest enemy mech, turns its turret
	/// to it, fires the weapons that reach it and walks toward it while its sensor sees it; a bot
	/// that dies stops fighting.
	/// </summary>
	public class BotTests
	{
		private static Mech MakeMech(string name, int team, Vector3 position, out DamageController damage)
		{
			var mechObject = new GameObject(name);
			mechObject.transform.position = position;
			mechObject.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
			damage = mechObject.AddComponent<DamageController>();
			damage.maxHP = 100f;
			var mech = mechObject.AddComponent<Mech>();
			mech.Start();
			TeamManager.GetTeamWithIndex(team).Add(mech);
			return mech;
		}

		private static UpdatableShootingWeapon MakeBot(out Mech bot, out DamageController damage, out Transform turret)
		{
			EngineLoop.Reset();
			// Teams are reached through static calls, so both are emptied of mechs that earlier
			// tests left there.
			TeamManager.GetTeamWithIndex(0).Clear();
			TeamManager.GetTeamWithIndex(1).Clear();
			bot = MakeMech("bot", 1, Vector3.zero, out damage);
			bot.gameObject.AddComponent<Game.AnimActor.AnimMotion>();
			turret = new GameObject("turret").AddComponent<Turret>().transform;
			turret.SetParent(bot.transform);
			// The turret starts facing +x, 90° away from enemies placed along z. The angle check
			// therefore shows that the bot turned it.
			turret.rotation = Quaternion.LookRotation(Vector3.right);
			var gun = new GameObject("gun").AddComponent<UpdatableShootingWeapon>();
			gun.transform.SetParent(turret);
			// With MaxRange 50, the enemy at z = 10 is in reach and the one at z = -80 is not.
			gun.ApplyBalance(new EquipBalance { ShotInterval = 0.5, Ammo = 100, AmmoConsumption = 1, ReloadInterval = 1, ReloadAmmo = 100, MaxRange = 50 });
			gun.actor = bot;
			bot.gameObject.AddComponent<BotMechController>();
			return gun;
		}

		[Fact]
		public void ABotAttacksTheNearestEnemy()
		{
			Mech bot;
			DamageController botDamage;
			Transform turret;
			var gun = MakeBot(out bot, out botDamage, out turret);
			DamageController damage;
			MakeMech("near", 0, new Vector3(0f, 0f, 10f), out damage);
			MakeMech("far", 0, new Vector3(0f, 0f, -80f), out damage);
			var shots = 0;
			gun.DidShotEvent += weapon => shots++;

			// 30 * 2 runs 60 frames.
			EngineLoop.RunFrames(30 * 2);

			Assert.True(shots > 0);
			// The turret ends within 1° of +z, toward the near enemy at 10 rather than the far one
			// at -80.
			Assert.True(Vector3.Angle(turret.forward, Vector3.forward) < 1f);
			Assert.True(Iface.FindIface<Game.Actor.IMotion>(bot).moveDirection.z > 0.5f);
		}

		[Fact]
		public void ADeadBotStopsFighting()
		{
			Mech bot;
			DamageController botDamage;
			Transform turret;
			var gun = MakeBot(out bot, out botDamage, out turret);
			DamageController damage;
			MakeMech("enemy", 0, new Vector3(0f, 0f, 10f), out damage);
			var shots = 0;
			gun.DidShotEvent += weapon => shots++;
			// RunUntil is expected to return true once the bot fires within 60 frames.
			Assert.True(EngineLoop.RunUntil(() => shots > 0, 30 * 2));

			// 1000 damage is far above the bot's 100 hp, so this hit destroys it.
			botDamage.AffectHp(new DamageInfo(1000f, null, 0));
			// After 30 frames the shot count is taken, and 90 more frames must add no shot.
			EngineLoop.RunFrames(30);
			var afterDeath = shots;
			EngineLoop.RunFrames(30 * 3);

			Assert.Equal(afterDeath, shots);
		}
	}
}
