using System.Linq;
using System.Reflection;
using BattleMechs.Client.Message.balance;
using Game.Actor;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// An energy arc's shot draws its beam to the end of its range when nothing is in the way, and
	/// the beam goes out after its deactivation delay.
	/// </summary>
	public class EnergyArcTests
	{
		/// <summary>
		/// A mech's energy arc of range 5 with the given segment lengths, its mech started.
		/// </summary>
		private static EnergyArc Arc(float segmentLength, float startSegmentLength, out MeshFilter filter, out MeshRenderer renderer)
		{
			EngineLoop.Reset();
			var mech = new GameObject("mech");
			var actor = mech.AddComponent<Actor>();
			var arcObject = new GameObject("arc");
			arcObject.transform.SetParent(mech.transform);
			filter = arcObject.AddComponent<MeshFilter>();
			renderer = arcObject.AddComponent<MeshRenderer>();
			var arc = arcObject.AddComponent<EnergyArc>();
			var flags = BindingFlags.Instance | BindingFlags.NonPublic;
			typeof(EnergyArc).GetField("_segmentLength", flags).SetValue(arc, segmentLength);
			typeof(EnergyArc).GetField("_startSegmentLength", flags).SetValue(arc, startSegmentLength);
			typeof(EnergyMeshWeapon).GetField("_meshFilter", flags).SetValue(arc, filter);
			typeof(EnergyMeshWeapon).GetField("_meshRenderer", flags).SetValue(arc, renderer);
			arc.ApplyBalance(new EquipBalance { ShotInterval = 1, Ammo = 5, AmmoConsumption = 1, ReloadInterval = 1, ReloadAmmo = 5, MaxRange = 5 });
			arc.actor = actor;
			actor.Start();
			return arc;
		}

		[Fact]
		public void ShotDrawsTheBeamToFullRangeThenItGoesOut()
		{
			MeshFilter filter;
			MeshRenderer renderer;
			var arc = Arc(1f, 1f, out filter, out renderer);
			Assert.False(renderer.enabled);

			arc.scheduledShotCount = 1;
			EngineLoop.RunFrames(1);
			Assert.True(renderer.enabled);
			Assert.Equal(5f, filter.sharedMesh.vertices.Max(v => v.z));

			Assert.True(EngineLoop.RunUntil(() => !renderer.enabled, 30));
		}

		[Fact]
		public void BeamReachesARangeBetweenWholeSegments()
		{
			MeshFilter filter;
			MeshRenderer renderer;
			var arc = Arc(2f, 0.1f, out filter, out renderer);

			arc.scheduledShotCount = 1;
			EngineLoop.RunFrames(1);
			Assert.True(renderer.enabled);
			Assert.Equal(5f, filter.sharedMesh.vertices.Max(v => v.z));
		}
	}
}
