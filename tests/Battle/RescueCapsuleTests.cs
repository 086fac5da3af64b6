/*
 * The test sets up a TutorialKOHMatch whose team is team 0, and an inactive capsule prefab holding
 * a RescueCapsule whose private winner effect is set by reflection. MakeMech builds an inactive
 * mech on a team's layer, with binds that name the prefab and a launch offset and with a
 * RescueCapsuleLauncher, then activates and starts it. Destroying a mech launches a capsule at its
 * launch point, and the test follows that capsule as it rises and goes inactive. A second, enemy
 * mech's launch then reactivates the same capsule.
 */
using Game;
using Game.ActorTools;
using Game.Damage;
using Game.Team;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// A destroyed mech launches its rescue capsule (RescueCapsuleLauncher with the mech's binds):
	/// the capsule rises from the launch point, shows the winner effect for the local team's mech,
	/// and goes back to its cache after its flight, reused by the next launch.
	/// </summary>
	public class RescueCapsuleTests
	{
		private static DamageController MakeMech(string name, GameObject capsulePrefab, int teamIndex)
		{
			var mech = new GameObject(name);
			// The mech stays inactive until its binds hold the prefab and the launch offset.
			mech.SetActive(false);
			mech.transform.position = new Vector3(5f, 0f, 0f);
			// The team is given only through the layer; the match's team is team 0, so a mech on
			// team 0's layer is a friend.
			mech.layer = TeamManager.GetTeamWithIndex(teamIndex).layer;
			var damage = mech.AddComponent<DamageController>();
			damage.maxHP = 100f;
			var actor = mech.AddComponent<BaseCombatActor>();
			var binds = mech.AddComponent<MechBinds>();
			binds.RescueCapsoleLaunchLocalPos = new Vector3(0f, 2f, 0f);
			binds.RescueCapsulePrefab = capsulePrefab;
			mech.AddComponent<RescueCapsuleLauncher>();
			mech.SetActive(true);
			actor.Start();
			return damage;
		}

		[Fact]
		public void ADestroyedMechLaunchesItsCapsuleWhichReturnsToItsCache()
		{
			EngineLoop.Reset();
			var match = new GameObject("match").AddComponent<TutorialKOHMatch>();
			match.team = TeamManager.GetTeamWithIndex(0);
			match.captureZones = new CaptureZone[0];
			var prefab = new GameObject("capsule");
			var effect = new GameObject("winner");
			effect.transform.SetParent(prefab.transform);
			typeof(RescueCapsule).GetField("_winnerEffect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.SetValue(prefab.AddComponent<RescueCapsule>(), effect);
			// The prefab is inactive, and FindObjectsOfType returns only active objects, so only
			// launched capsules are found.
			prefab.SetActive(false);
			EngineLoop.RunFrame();

			MakeMech("friend", prefab, 0).AffectHp(new DamageInfo(1000f, null, 0));
			var capsules = Object.FindObjectsOfType<RescueCapsule>();
			Assert.Single(capsules);
			var capsule = capsules[0];
			// The launch point is the mech's x of 5 plus the (0, 2, 0) offset, so x is 5 and y
			// starts at 2, at most 2.5 after the first move.
			Assert.Equal(5f, capsule.transform.position.x);
			Assert.InRange(capsule.transform.position.y, 2f, 2.5f);
			Assert.True(capsule.transform.Find("winner").gameObject.activeSelf);

			EngineLoop.RunFrames(30);
			// After one second the capsule is higher than 10; after three more seconds it is
			// inactive, back in its cache.
			Assert.True(capsule.transform.position.y > 10f);
			EngineLoop.RunFrames(30 * 3);
			Assert.False(capsule.gameObject.activeSelf);

			// The enemy's capsule is the same object reactivated, and it shows no winner effect
			// for team 1.
			MakeMech("enemy", prefab, 1).AffectHp(new DamageInfo(1000f, null, 0));
			Assert.True(capsule.gameObject.activeSelf);
			Assert.False(capsule.transform.Find("winner").gameObject.activeSelf);
		}
	}
}
