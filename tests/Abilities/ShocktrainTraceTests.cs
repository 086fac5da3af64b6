/*
 * These tests build mechs on team layers, each with a DamageController and a Hitable hull, and
 * register them with the static TeamManager. They then ask ShocktrainTraceCalculator for a chain
 * path from a given hit. A hit on an enemy hull yields a path that starts, and here ends, at that
 * hull. A hit on the shooter's own hull yields no path. The teams are cleared before and after the
 * test.
 */
using Game.ActorTools;
using Game.Damage;
using Game.Team;
using Game.Utils;
using Game.Weapon.Shocktrain;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// A chain shot's path starts at the enemy part it hit; a shot at the shooter's own team
	/// makes no path.
	/// </summary>
	public class ShocktrainTraceTests
	{
		private static BaseCombatActor MakeMech(string name, int teamIndex, out Hitable hull)
		{
			var mech = new GameObject(name);
			// The layer comes from the team index, and the actor joins that same team.
			mech.layer = TeamLayerUtils.GetTeamLayer(teamIndex);
			var actor = mech.AddComponent<BaseCombatActor>();
			mech.AddComponent<DamageController>().maxHP = 100f;
			hull = mech.AddComponent<Hitable>();
			TeamManager.GetTeamWithIndex(teamIndex).Add(actor);
			return actor;
		}

		[Fact]
		public void PathStartsAtTheHitEnemyAndNoneForATeammate()
		{
			EngineLoop.Reset();
			TeamManager.ClearTeams();
			try
			{
				Hitable shooterHull, enemyHull, otherHull;
				var shooter = MakeMech("shooter", 0, out shooterHull);
				var enemy = MakeMech("enemy", 1, out enemyHull);
				MakeMech("other", 1, out otherHull);
				// The hull's owner resolves to the actor on the same object.
				Assert.Same(enemy, enemyHull.owner);

				var trace = ShocktrainTraceCalculator.CalculateTrace(-1, enemyHull, 5, 100f, true, false, true, true, 1f, false, shooter);
				// The path is expected to hold the enemy hull alone, even though a second team-1
				// mech exists.
				Assert.Equal(new IHitable[] { enemyHull }, trace.ToArray());

				// Starting at the shooter's own hull must give an empty path.
				var friendly = ShocktrainTraceCalculator.CalculateTrace(-1, shooterHull, 5, 100f, true, false, true, true, 1f, false, shooter);
				Assert.Empty(friendly);
			}
			finally
			{
				TeamManager.ClearTeams();
			}
		}
	}
}
