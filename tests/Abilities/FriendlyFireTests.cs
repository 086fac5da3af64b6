/*
 * This test checks that, with FriendlyFireController present and given no damage masks, weapons of
 * team members lose their own team's layer bit. It covers a member already in the team, checked
 * after one frame, and one who joins later, checked with no frame in between. TeamMech exposes its
 * one equipment slot and raises TeamChangedEvent when its team is set. The static team registry
 * and the controller are cleared in finally so that other tests start without them.
 */
using System;
using System.Reflection;
using Game.Actor;
using Game.Common;
using Game.Equipment;
using Game.Team;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// With friendly fire off, the weapons of a team's members stop damaging their own team's
	/// layer, for members already in the team and those who join later.
	/// </summary>
	public class FriendlyFireTests
	{
		/// <summary>
		/// A mech that can stand in a team, with one equipment slot.
		/// </summary>
		private class TeamMech : Actor, ITeamMember, IEquipmentSlotCollection
		{
			public EquipmentSlotCollection slots;

			public Team Team { get; private set; }

			public int Index { get; set; } = -1;

			/// <summary>
			/// The team is stored before the event is raised, so handlers read the new value. The
			/// null check lets a mech with no listeners change team.
			/// </summary>
			public void SetTeam(Team team)
			{
				Team = team;
				if (TeamChangedEvent != null)
				{
					TeamChangedEvent(team, this);
				}
			}

			public event Action<Team, ITeamMember> TeamChangedEvent;

			/// <summary>
			/// Subscriptions go straight to the slot collection, so slots must be assigned before
			/// anyone subscribes. MakeArmedMech assigns them before the mech is added to a team.
			/// </summary>
			public event Action<CollectionChangeInfo<IEquipment>, IEquipmentSlot> EquipmentChangedEvent
			{
				add { slots.EquipmentChangedEvent += value; }
				remove { slots.EquipmentChangedEvent -= value; }
			}

			public int count
			{
				get { return slots.count; }
			}

			public IEquipmentSlot this[int index]
			{
				get { return slots[index]; }
			}
		}

		private static IWeapon MakeArmedMech(out TeamMech mech)
		{
			var mechObject = new GameObject("mech");
			mech = mechObject.AddComponent<TeamMech>();
			// One mount point gives one slot, which is the index 0 used below.
			mech.slots = new EquipmentSlotCollection(new EquipmentSlotCollection.Config { mountPoints = new[] { mechObject.transform } });
			mech.slots.actor = mech;
			var gun = new GameObject("gun");
			var weapon = gun.AddComponent<UpdatableShootingWeapon>();
			// -1 sets every bit, so each layer starts out as a damage target.
			weapon.damageLayerMask = -1;
			mech.slots[0].Mount(gun.AddComponent<MechEquipment>());
			return weapon;
		}

		[Fact]
		public void TeamWeaponsStopHittingTheirOwnTeam()
		{
			EngineLoop.Reset();
			TeamManager.ClearTeams();
			var team = TeamManager.GetTeamWithIndex(0);
			var controller = new GameObject("rules").AddComponent<FriendlyFireController>();
			// The controller gets an empty _damageMasks array.
			typeof(FriendlyFireController).GetField("_damageMasks", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, new LayerMask[0]);
			try
			{
				TeamMech first;
				var firstWeapon = MakeArmedMech(out first);
				team.Add(first);
				EngineLoop.RunFrames(1);
				// Worked example: if team.layer were 8, ownBit would be 256 and the expected mask
				// ~256, every layer but 8.
				int ownBit = 1 << team.layer;
				Assert.Equal(~ownBit, (int)firstWeapon.damageLayerMask);

				TeamMech second;
				var secondWeapon = MakeArmedMech(out second);
				team.Add(second);
				// The second mech is checked with no frame after Add, so the mask has to change
				// while the mech joins.
				Assert.Equal(~ownBit, (int)secondWeapon.damageLayerMask);
			}
			finally
			{
				// The controller is destroyed and one frame runs so the destruction takes effect
				// before the teams are cleared.
				UnityEngine.Object.Destroy(controller.gameObject);
				EngineLoop.RunFrames(1);
				TeamManager.ClearTeams();
			}
		}
	}
}
